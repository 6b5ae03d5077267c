/// <summary>
/// Connects the add-on hooks to the Igaworks iOS core and LiveOps plugins. Initialize sets the
/// keys, the log level and the user id from the settings GUID. It routes callbacks to "Addon" and
/// then applies the push flag through Set_PushState. Show_Popup fetches popups, and
/// LiveOpsPopupGetPopupsResponded shows "test_adrift". Awake and OnApplicationPause keep the base
/// no-ops.
/// </summary>
public class addon_igaworks_ios : addon_igaworks_base{
	public override void Initialize(bool push_enabled){
		MyDebug.Log ("IGAW:Initialize");
		IgaworksCorePluginIOS.IgaworksCoreWithAppKey("YOUR_APP_KEY", "YOUR_HASH_KEY");
		IgaworksCorePluginIOS.SetCallbackHandler("Addon");
		IgaworksCorePluginIOS.SetLogLevel(2);
		IgaworksCorePluginIOS.SetIgaworksCoreDelegate();
		IgaworksCorePluginIOS.SetUserId(addon.ins.setting.GUID_ID);
		LiveOpsPluginIOS.LiveOpsSetCallbackHandler ("Addon");
		LiveOpsPluginIOS.LiveOpsInitPush();
		Set_PushState(push_enabled);
	}
	public override void Set_PushState(bool push_enabled){
		MyDebug.Log ("IGAW:Set_PushState"+push_enabled);
		LiveOpsPluginIOS.LiveOpsSetRemotePushEnable(push_enabled);
	}
	public override void Show_Popup(){
		LiveOpsPluginIOS.LiveOpsPopupGetPopups();
	}
	public void LiveOpsPopupGetPopupsResponded(){
		MyDebug.Log ("IGAW:LiveOpsPopupGetPopupsRespondedtest_adrift");
		LiveOpsPluginIOS.LiveOpsPopupShowPopups("test_adrift");
	}
}
