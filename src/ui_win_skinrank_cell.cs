/*
 * One row of the skin rank window. Refresh shows a skin's icon, colours rank icons up to the
 * current rank, and stores the upgrade price for that rank. The upgrade click asks for
 * confirmation with that price before upgrading.
 */
using UnityEngine;
using UnityEngine.UI;

using CurrencySystem;

public class ui_win_skinrank_cell : MonoBehaviour
{
	#region Instance Variables
	public Image[] icon_rank;
	public Image img_skin;
	public Text text_price;
	public Text text_stat;

	public Color color_on;
	public Color color_off;

	[HideInInspector]
	public data_skin_element skin;
	CurNumPair price;
	#endregion

	#region Methods
	public void Refresh(data_skin_element skin)
	{
		this.skin = skin;
		var rank = player.ins.skin.Get_Rank(skin);

		img_skin.sprite = skin.icon;

		for (int i = 0, loopMax = icon_rank.Length; i < loopMax; ++i)
		{
			if (i <= rank)
			{
				icon_rank[i].color = color_on;
			}
			else
			{
				icon_rank[i].color = color_off;
			}
		}

		// The stored price is the one shown in the upgrade confirmation.
		price = skin.price_upgrade(rank);

		text_price.text = price.toStringFormat();
		text_stat.text = player.ins.skin.stats_toString(skin);
	}
	#endregion

	#region Click
	public void Click_Upgrade()
	{
		ui.ins.warning.Add("warning_skinrank", "continue", "cancel", () =>
		{
			player.ins.skin.Upgrade(skin);
		}, price.toStringFormat());
	}

	public void Click_Info()
	{
		ui.ins.popup.Add_Skin(skin, ui_popup_skin.State.none);
	}
	#endregion
}
