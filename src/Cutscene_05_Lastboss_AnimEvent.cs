/*
 * Calls Attatch on the Cutscene_05_Core_Attatched component of the core object.
 */
using UnityEngine;

public class Cutscene_05_Lastboss_AnimEvent : MonoBehaviour
{
    public GameObject core;
    public void Attatch_Core_To_Hand()
    {
        core.GetComponent<Cutscene_05_Core_Attatched>().Attatch();
    }
}
