using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Root of a cutscene prefab. player_cutscene invokes OnCutsceneStarted right after spawning it,
/// which starts the prefab's cutscene controller.
/// </summary>
public class cutscene_mgr : MonoBehaviour
{
    public UnityEvent OnCutsceneStarted = new UnityEvent();

    void Awake()
    {
        // Wired here rather than in the inspector, so a prefab needs no saved listener.
        GarlicCutsceneController controller = GetComponentInChildren<GarlicCutsceneController>(true);
        if (controller != null)
        {
            OnCutsceneStarted.AddListener(controller.startCutscene);
        }
    }
}
