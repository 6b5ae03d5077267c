/*
 * Connects the add-on hooks to the Igaworks Android plugin. Initialize starts the app and session,
 * sets the user id from the settings GUID, sets up LiveOps and applies the push flag. It also
 * registers the popup callback that Show_Popup depends on, so Initialize must run before
 * Show_Popup. Pausing ends the session; resuming starts a new one and resumes LiveOps.
 */
using UnityEngine;
using IgaworksUnityAOS;
public class addon_igaworks_android : addon_igaworks_base{
	public override void Awake(){	
		IgaworksUnityPluginAOS.InitPlugin();
	}
	public override void Initialize(bool push_enabled){
		IgaworksUnityPluginAOS.Common.startApplication();
		IgaworksUnityPluginAOS.Common.setUserId(addon.ins.setting.GUID_ID);
		IgaworksUnityPluginAOS.LiveOps.initialize ();
		IgaworksUnityPluginAOS.LiveOps.setNotificationIconName ("ic_white");
		// Show_Popup only requests the popup resource; this handler shows "test_adrift" when the
		// request succeeds and does nothing when it fails.
		IgaworksUnityPluginAOS.OnRequestPopupResource += (bool success) => {
			if (success)
				IgaworksUnityPluginAOS.LiveOps.showPopUp("test_adrift");
		};
		IgaworksUnityPluginAOS.Common.startSession ();
		IgaworksUnityPluginAOS.LiveOps.enableService(push_enabled);
	}
	public override void OnApplicationPause(bool pauseStatus){
		if (pauseStatus) {
			MyDebug.Log ("endSession");
			IgaworksUnityPluginAOS.Common.endSession();
		} else {
			MyDebug.Log ("startSession");
			IgaworksUnityPluginAOS.Common.startSession();
			IgaworksUnityPluginAOS.LiveOps.resume ();
		}
	}
	public override void Set_PushState(bool push_enabled){
		IgaworksUnityPluginAOS.LiveOps.enableService(push_enabled);
	}
	public override void Show_Popup(){
		IgaworksUnityPluginAOS.LiveOps.requestPopupResource ();
	}
}
