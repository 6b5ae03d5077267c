/*
 * Opening switches the camera to preview mode and shows the given skin. Disabling the object
 * undoes both, so any way of closing restores the main view.
 */
using UnityEngine;

public class ui_popup_preview : MonoBehaviour {

    public void Open(data_skin_element skin) {
        gameObject.SetActive(true);

        cam.ins.Set_Mod(cam.mode.preview);
        player.ins.skin.preview = skin;
        Refresher.Skin.Invoke();

    }

    void OnDisable() {
        cam.ins.Set_Mod(cam.mode.main);
        player.ins.skin.preview = null;
        Refresher.Skin.Invoke();
    }

    public void Close() {
        ui.ins.popup.Next();
    }
}
