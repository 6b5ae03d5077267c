/*
 * Pressing U sets every listed camera's enabled flag to now, then flips now. The first press
 * disables them.
 */
using UnityEngine;

public class cam_wideshot : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.U)){
	        for(int i = 0, length = cams_toHide.Length; i < length; i++){
	            cams_toHide[i].enabled = now;
	        }
	        now = !now;
	    }
	}

	public Camera[] cams_toHide;
	private bool now;
}
