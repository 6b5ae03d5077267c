/*
 * Sells a fixed length of buff time for a fixed price. The price label refreshes on each UI
 * refresh event, and a click opens a confirmation showing the price and the duration.
 */
using CurrencySystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class ui_win_shop_special_buff : MonoBehaviour
{
	#region Instance Variables
	public ObscuredDouble time_buff;
	public CurNumPair price;
	public Text text_price;
	#endregion

	#region Event
	private void OnEnable()
	{
		Refresher.UI.AddListener(Refresh_UI);
		if (player.isLoaded)
		{
			Refresh_UI();
		}
	}
	private void OnDisable()
	{
		Refresher.UI.RemoveListener(Refresh_UI);
	}
	#endregion

	#region Refresh
	void Refresh_UI()
	{
		text_price.text = price.toStringFormat();
	}
	#endregion

	#region Click
	public void Click()
	{
		System.Action action = () =>
		{
			// Affordability is checked when the player confirms, not when the warning opens, so
			// spending in between is caught.
			if (!player.ins.currency.Can_Use(price))
			{
				ui.ins.alert.alert("alert_no_currency");
			}
			else
			{
				player.ins.currency.Use(price);
				player.ins.www.Add_Buff(time_buff);
				Refresher.UI.Invoke();
			}
		};
		ui.ins.warning.Add("warning_shop_special_buff",
			"continue",
			"cancel",
			action, price.toStringFormat(), stringFormat.sec_toTime(time_buff));
	}
	#endregion
}
