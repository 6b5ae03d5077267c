/*
 * Handles the Escape key once the player is loaded, and not during cutscenes. Each press does
 * exactly one thing, taken in priority order: close the warning, advance popups, close the window,
 * return the camera to main view, close the bottom tab, or else show the exit prompt.
 */
using UnityEngine;

using Debug = UnityEngine.Debug;

public class game_input_esc : MonoBehaviour {


    private void Update()
    {
        if (!player.isLoaded) return;
            
        if (Input.GetKeyDown("escape"))
        {
            if (cam.ins.mode_now == cam.mode.cutscene) return;

            if (ui.ins.warning.isOpened)
            {
                ui.ins.warning.Close();
            }
            else if (ui.ins.popup.list.Count > 0)
            {
                ui.ins.popup.Next();
            }
            else if (ui.ins.window.isOpening)
            {
                ui.ins.window.Close();
            }
            else if (cam.ins.mode_now != cam.mode.main)
            {
                cam.ins.Set_Mod(cam.mode.main);
            }
            else if(ui.ins.tab_bottom.page_opened >= 0)
            {
                ui.ins.tab_bottom.Close_All();
            }
            else
            {
                UIWarningC4.ShowExit();
            }
        }

    }

}
