/*
 * Shows one alert banner at a time: it grows scale and canvas alpha from 0 to 1, holds, then
 * shrinks, and cor_alert holds the running show or close so a newer call can stop it. While pause
 * is set, alerts are dropped. Each Initiate refresh hides the banner and restarts a tip loop that,
 * once the game has started, waits for alert, popup and pause to clear and then shows a tip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_alert : MonoBehaviour {
	#region Variables
	public CanvasGroup myCanvas;
	public HyperText myText;

	private bool _pause;
	private IEnumerator cor_alert;
	#endregion Variables

	#region Defalut
	public float routine_time;
	public string[] routine_codes;
	
	private IEnumerator cor_tip;

	private void Awake() {
		Reset_Scale();

		Refresher.Initiate.AddListener(Refresh_Init);
	}

	private void Refresh_Init() {
		if (cor_alert != null) StopCoroutine(cor_alert);
		isPlaying = false;

		Reset_Scale();
		
		if (cor_tip != null) StopCoroutine(cor_tip);
		cor_tip = IE_Tip();
		StartCoroutine(cor_tip);
	}
	#endregion Defalut

	#region Pause
	public bool pause {
		get {
			return _pause;
		}
		set {
			// Only the change from unpaused to paused starts a close; other assignments change
			// just the flag.
			if (value) {
				if (!_pause) {
					alert_close();
				}
			}

			_pause = value;
		}
	}
	#endregion Pause

	#region Alert
	public float time_wait_default = 2f;
	public void alert(string code, bool isError, params object[] options) {
		start_alert(stringFormat.get_language(code, options), time_wait_default, isError);
	}
	/// <summary>Without isError an alert counts as an error, as most callers pass.</summary>
	public void alert(string code, params object[] options) { alert(code, true, options); }
	public void alert(string code, bool isError) {
		if (pause) return;

		start_alert(stringFormat.get_language(code), time_wait_default, isError);
	}
	public void alert(string code, float time, bool isError) {
		if (pause) return;

		start_alert(stringFormat.get_language(code), time, isError);
	}

	private void start_alert(string text, float time, bool isError) {
		if (pause) return;

		if (isError) sound.ins.Play_Sfx("sfx_pop_neg");

		// Stopping the running show or close lets the new alert restart from zero scale instead of
		// two animations fighting.
		if (cor_alert != null) {
			StopCoroutine(cor_alert);
		}

		cor_alert = IE_Alert(text, time);
		StartCoroutine(cor_alert);
	}

	public void alert_close() {
		if (cor_alert != null) {
			StopCoroutine(cor_alert);
		}

		cor_alert = IE_Alert_Close();
		StartCoroutine(cor_alert);
	}

	public bool isPlaying {
		get; private set;
	}

	private IEnumerator IE_Alert(string text, float time) {
		// isPlaying stays true through the close animation and is cleared only when the close
		// finishes or an Initiate refresh hides the banner.
		isPlaying = true;

		Reset_Scale();
		myText.text = text;

		// Grows frame by frame until Set_Scale reports full size; the hold time counts only after
		// that.
		while (true) {
			if (Set_Scale(1f)) {
				yield return new WaitForSeconds(time);
				break;
			} else yield return null;
		}

		alert_close();
	}

	private IEnumerator IE_Alert_Close() {
		while (true) {
			if (Set_Scale(0f)) {
				cor_alert = null;
				isPlaying = false;
				break;
			} else yield return null;
		}
	}

	/// <summary>
	/// Moves scale and alpha by deltaTime*10 of the remaining gap per call and snaps once within
	/// 0.01; at deltaTime 0.02 a grow goes 0, 0.2, 0.36, 0.49. It returns true only when the scale
	/// already equals the target, so finishing takes one extra call.
	/// </summary>
	private bool Set_Scale(float scale_end) {
		float scale = transform.localScale.x;

		if (scale == scale_end) return true;
		else {
			float scale_fin_temp = Mathf.Lerp(scale, scale_end, Time.deltaTime * 10);
			if (Mathf.Abs(scale_fin_temp - scale_end) < 0.01f) scale_fin_temp = scale_end;
			transform.localScale = Vector3.one * scale_fin_temp;
			myCanvas.alpha = scale_fin_temp;
			return false;
		}
	}

	private void Reset_Scale() {
		transform.localScale = Vector3.zero;
		myCanvas.alpha = 0;
	}
	#endregion Alert

	#region Routine
	private IEnumerator IE_Tip() {
		int routine_length = routine_codes.Length;

		while (true) {
			if (game.ins.started) {
				while (ui.ins.alert.isPlaying) yield return null;
				while (ui.ins.popup.isPlaying) yield return null;
				while (pause) yield return null;

				yield return new WaitForSeconds(routine_time);

				// Tip setting 1 shows context tips only when idle away from harbor or asleep; 2
				// picks a random code; any other value shows nothing, but the wait still repeats.
				if (addon.ins.setting.tip == 1) {
					if (game.ins.state_now == game.state.idle && !player.ins.ship.isHarbor) {
						alert("alert_tip_fish_idle", 7, false);
					}
					else if (game.ins.state_now == game.state.sleep) {
						alert("alert_tip_sleep", 7, false);
					}
				}
				else if (addon.ins.setting.tip == 2) {
					alert(routine_codes[Random.Range(0, routine_length)], 7, false);
				}
			}
			else yield return null;
		}
	}
	#endregion Routine
}
