/*
 * Shows the next VIP-day skin reward. The target is the configured skin, not yet held for its
 * type, that needs the fewest daily days. Refresh hides the panel when no such skin remains, and
 * otherwise shows how many days are still needed. A click claims the skin once enough days are
 * reached, and otherwise opens its popup.
 */
using CurrencySystem;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_shop_special_vip_skin : MonoBehaviour
{
	#region Instance Variables
	/// <summary>
	/// One reward entry: a skin and the number of daily days needed to claim it.
	/// </summary>
	[System.Serializable]
	public class vip_skin
	{
		public int need_days;
		public data_skin_element skin;
	}
	public GameObject panel;
	public Text text_needDate;
	public Text text_daily_done;
	public Button button;
	public Image img_line;
	public Image img_skin;
	public List<vip_skin> skins;
	public GameObject obj_own;
	public GameObject obj_need;

	vip_skin skin_target;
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
	public void Refresh_UI()
	{
		// Ties on need_days keep the list order, because OrderBy is stable.
		skin_target = skins.Where(skin => !player.ins.skin.dic[skin.skin.type].Contains(skin.skin)).OrderBy(skin => skin.need_days).FirstOrDefault();

		if (skin_target == null)
		{
			panel.SetActive(false);
			img_line.gameObject.SetActive(false);
		}
		else
		{
			panel.SetActive(true);
			img_line.gameObject.SetActive(true);

			text_daily_done.text = stringFormat.get_language("win_shop_special_daily_done", player.ins.www.daily_date_num);

			img_skin.sprite = skin_target.skin.icon;

			if (player.ins.skin.list.Contains(skin_target.skin))
			{
				obj_own.SetActive(true);
				obj_need.SetActive(false);
			}
			else
			{
				obj_own.SetActive(false);
				// The day badge hides once daily_date_num reaches need_days, which leaves the skin
				// claimable.
				if (skin_target.need_days > player.ins.www.daily_date_num)
				{
					obj_need.SetActive(true);
					text_needDate.text = string.Format("{0}<size=12><green>Day</green></size>", skin_target.need_days);
				}
				else
				{
					obj_need.SetActive(false);
				}
			}
		}
	}
	#endregion

	#region Click
	public void Click()
	{
		if (skin_target == null)
			return;

		// Both conditions are checked again here, so a target that became owned since the last
		// refresh only opens its popup.
		if (skin_target.need_days <= player.ins.www.daily_date_num && !player.ins.skin.list.Contains(skin_target.skin))
		{
			player.ins.skin.Add(skin_target.skin, button.transform.position);
			Refresher.UI.Invoke();
		}
		else
		{
			ui.ins.popup.Add_Skin(skin_target.skin, ui_popup_skin.State.none);
		}
	}
	#endregion
}
