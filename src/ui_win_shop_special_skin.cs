/*
 * One skin button in the special store: Refresh binds a skin and shows its icon, price and rank
 * icons, and a click opens the skin popup in buy mode.
 */
using CurrencySystem;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_shop_special_skin : MonoBehaviour
{
	#region Instance Variables
	data_skin_element element;
	public Image img_skin;
	public Text text_currency;
	public ui_button button;
	public List<Image> list_img_ranks;
	#endregion

	#region Refresh
	public void Refresh(data_skin_element element)
	{
		this.element = element;
		img_skin.sprite = element.icon;
		text_currency.text = element.price.toStringFormat();

		// A skin the player already owns gets a button that cannot be clicked.
		button.interactable = !player.ins.skin.list.Contains(element);

		player.ins.skin.Get_Rank(element);
		for (int i = 0, loopMax = list_img_ranks.Count; i < loopMax; ++i)
		{
			// Icons show for indexes up to the smaller of rank_max and rank_min; with rank_min 1
			// and rank_max 3, icons 0 and 1 show.
			list_img_ranks[i].gameObject.SetActive(i <= element.rank_max && !(i > element.rank_min));
		}
	}
	#endregion

	#region Click
	public void Click()
	{
		ui.ins.popup.Add_Skin(element, ui_popup_skin.State.buy);
	}
	#endregion
}
