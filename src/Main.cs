/*
 * Holds the single Main instance in ins and runs startup as a coroutine: an EU consent check first
 * when the region calls for it, then add-on setup, connection, sign-in, UI and player loading.
 */
using System.Collections;
using UnityEngine;

public class Main : MonoBehaviour {
	public BuildHelper_Asset BuildOptions;
	public static Main ins;
	private bool ch_check_done = false;

	#region Defalut
	private void Awake() {
		// A second copy destroys only this component, not its GameObject.
		if (ins == null) ins = this;
		else Destroy(this);
	}
	private void Start() {
		StartCoroutine(IE_Start());
	}

	private IEnumerator IE_Start() {
		if (addon.ins.eu_gdpr.IsEURegion()) yield return StartCoroutine(addon.ins.eu_gdpr.IE_Check());

		addon.ins.Initialize();
		addon.ins.www.Connect(false, false);
		addon.ins.social.SignIn();
		ui.ins.Initialized();
		player.ins.Load();
	}

	private IEnumerator CH_Check() {
		ch_check_done = false;
		ui.ins.warning.Add("warning_china_not_supported", "agree", string.Empty, () => {
			ch_check_done = true;
			addon.ins.setting.Set_Language(0);
			Refresher.UI.Invoke();
		});
		while (!ch_check_done) yield return null;
	}
	#endregion Defalut
}
