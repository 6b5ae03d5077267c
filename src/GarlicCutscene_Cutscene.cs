using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lines of one cutscene, played in list order by GarlicCutsceneController.
/// </summary>
public class GarlicCutscene_Cutscene : MonoBehaviour
{
    public List<GarlicCutscene_Cut> cuts = new List<GarlicCutscene_Cut>();
}
