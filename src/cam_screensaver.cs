/*
 * Switches the camera back to its main mode when OnClick is invoked.
 */
using UnityEngine;

public class cam_screensaver : MonoBehaviour {

    public cam_screensaver() {

    }

    public void OnClick() {
        cam.ins.Set_Mod(cam.mode.main);
    }
}
