using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sonar panel: the toggle that switches the sonar on, and on each pulse how many hidden
/// treasures are in sight and how far the nearest one is.
/// </summary>
public class ui_center_sonar : MonoBehaviour
{
    /// <summary>
    /// Shown once the sonar is unlocked.
    /// </summary>
    public GameObject panel;
    public Toggle toggle_sonar;
    /// <summary>
    /// Shown while the last pulse found something.
    /// </summary>
    public GameObject obj_found;
    public Text text_count;
    public Text text_distance;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        game_sonar.Refresh_Sonar += Refresh_Sonar;
        if (player.isLoaded) { Refresh_UI(); }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
        game_sonar.Refresh_Sonar -= Refresh_Sonar;
    }

    void Refresh_UI()
    {
        panel.SetActive(player.ins.status.sonar_enabled);
        toggle_sonar.isOn = game.ins.sonar.isActive;
        if (!game.ins.sonar.isActive)
        {
            obj_found.SetActive(false);
        }
    }

    /// <summary>
    /// The toggle's value handler.
    /// </summary>
    public void Set_Active(bool on)
    {
        game.ins.sonar.isActive = on;
        if (!on)
        {
            obj_found.SetActive(false);
        }
    }

    void Refresh_Sonar()
    {
        var found = player.ins.hidden.Get_elements_inSight();
        obj_found.SetActive(found.Count > 0);
        if (found.Count == 0) return;

        float nearest = found.Min(el => player.ins.hidden.Get_Distance(el));
        text_count.text = found.Count.ToString();
        text_distance.text = string.Format("{0:0.0}", nearest);
    }
}
