/*
 * Drives the special shop window. Each UI refresh event updates the VIP status, the two
 * daily-reward buttons, and the rotating skin store with its refill countdown. Click handlers
 * start a VIP purchase behind a confirmation warning, claim daily rewards at the button's
 * position, or play a rewarded ad that grants potions or buff time. Listening starts in OnEnable
 * and stops in OnDisable, and OnEnable draws at once only if the player is already loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class ui_win_shop_special : MonoBehaviour
{
	#region Instance Variables
	public Text text_vip_left;
	public Text text_diamond;
	public Text text_store_refill;

	public ui_button button_daily;
	public ui_button button_daily_vip;
	public Image img_daily_vip_done;
	// Potions a potion ad gives, and seconds of buff a buff ad gives.
	public ObscuredDouble ads_potion;
	public ObscuredDouble ads_buff;

	public GameObject obj_store;
	public List<ui_win_shop_special_skin> button_store_skins;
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
		if (player.ins.currency.vip.num > 0)
		{
			text_vip_left.text = stringFormat.get_language("win_shop_special_vip_left", player.ins.currency.vip.toStringFormat());
		}
		else
		{
			text_vip_left.text = stringFormat.get_language("win_shop_special_vip_buy");
		}

		button_daily.interactable = player.ins.www.can_daily_reward;
		button_daily_vip.interactable = player.ins.www.can_daily_vip_reward;
		img_daily_vip_done.gameObject.SetActive(player.ins.www.daily_vip_date >= addon.ins.www.date);

		// A null or empty target list hides the whole store section.
		var target = player.ins.www.Get_store_skin_target();
		if (target != null && target.Count > 0)
		{
			obj_store.SetActive(true);
			text_diamond.text = player.ins.currency.diamond.toStringFormat();

			// Buttons beyond the store's item count are hidden, and items beyond the button count
			// get no button; with 3 items and 5 buttons, buttons 0-2 show and 3-4 hide.
			int min = player.ins.www.skin_store.Count;
			for (int i = 0, loopMax = button_store_skins.Count; i < loopMax; ++i)
			{
				if (min > i)
				{
					button_store_skins[i].gameObject.SetActive(true);
					button_store_skins[i].Refresh(player.ins.www.skin_store[i]);
				}
				else
				{
					button_store_skins[i].gameObject.SetActive(false);
				}
			}
			double nextTime = (player.ins.www.store_time_next - addon.ins.www.time).TotalSeconds;
			// Seconds left are rounded up to whole minutes, so 61 seconds becomes 120 and any
			// positive remainder stays above zero; once the refill time has passed, the
			// refill-ready text shows instead.
			nextTime = System.Math.Ceiling(nextTime / 60) * 60;
			if (nextTime > 0)
			{
				text_store_refill.text = stringFormat.get_language("win_shop_special_store_refill_time",
					stringFormat.sec_toTime_short(nextTime));
			}
			else
			{
				text_store_refill.text = stringFormat.get_language("win_shop_special_store_refill");
			}
		}
		else
		{
			obj_store.SetActive(false);
		}
	}
	#endregion

	#region Click
	public void Click_Iap_Vip()
	{
		unity_iap_buy_vip();
	}

	void unity_iap_buy_vip()
	{
		// The price and the first reward's currency and amount fill the confirmation text, and the
		// purchase starts only if the player continues.
		var iap = data.ins.iap.Get_element("vip_007", false);
		ui.ins.warning.Add("warning_buy_simple",
		   "continue",
		   "cancel",
		   () =>
		   {
			   addon.ins.iap.Purchase(iap);
		   },
		   iap.localizedPriceString, string.Format("\n<blue>{0} {1}</blue>",
		   stringFormat.get_language(iap.reward[0].currency.name), iap.reward[0].currency.toStringFormat(iap.reward[0].num, true)));
	}


	public void Click_Daily_Reward()
	{
		player.ins.www.Get_daily_reward(button_daily.transform.position);
	}
	public void Click_Daily_Reward_Vip()
	{
		player.ins.www.Get_daily_vip_reward(button_daily_vip.transform.position);
	}
	public void Click_Ads_Potion()
	{
		Show_Ads(player_www.Ads_Type.potion, ads_potion);
	}
	public void Click_Ads_Buff()
	{
		Show_Ads(player_www.Ads_Type.buff, ads_buff);
	}

	/// <summary>
	/// Refused during the ad type's cool-down or past its daily count; the reward and the next
	/// cool-down come only when the ad has played.
	/// </summary>
	void Show_Ads(player_www.Ads_Type type, double num)
	{
		if (!player.ins.www.Can_Get_Ads(type))
		{
			ui.ins.alert.alert("alert_pleaseWait", true);
			return;
		}
		addon.ins.ads.Show(() =>
		{
			player.ins.www.Get_Ads(type, num);
			player.ins.www.Set_Ads_Cooltime(type);
		});
	}


	#endregion
}
