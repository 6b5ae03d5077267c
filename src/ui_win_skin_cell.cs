/*
 * One pooled cell of the skin window. When the pool hands it a skin, it shows the icon, marks the
 * skin selected for that type, and dims the whole cell to a quarter when the skin is not owned. A
 * click opens the skin popup with no purchase action.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using CurrencySystem;

public class ui_win_skin_cell : SimplePool_element<data_skin_element>
{
	#region Instance Variables
	public Image img_icon;
	public GameObject img_selected;
	public CanvasGroup canvasGroup;
	public Image[] icon_rank;
	#endregion

	#region SimplePool_element
	public override void Instantiate()
	{
		Refresh();
	}
	#endregion

	#region Refresh
	void Refresh()
	{
		var isUnlock = player.ins.skin.dic[Data.type].Contains(Data);

		img_icon.sprite = data.ins.skin.dic[Data.type][Data.name].icon;
		img_selected.SetActive(player.ins.skin.selected[Data.type] == Data);

		int currentRank = player.ins.skin.Get_Rank(Data);

		// Rank icons up to rank_max show. For an owned skin, icons up to the current rank are
		// opaque, so rank 1 of max 3 gives two bright and two faint icons. For an unowned skin,
		// every shown icon is faint.
		for(int i = 0, loopMax = icon_rank.Length; i < loopMax; ++i)
		{
			var color = Color.white;
			if(i <= Data.rank_max)
			{
				icon_rank[i].gameObject.SetActive(true);
				if (isUnlock)
				{
					if(i <= currentRank)
					{
						color.a = 1;
					}
					else
					{
						color.a = 0.25f;
					}
				}
				else
				{
					color.a = 0.25f;
				}
				icon_rank[i].color = color;
			}
			else
			{
				icon_rank[i].gameObject.SetActive(false);
			}
		}

		if (isUnlock)
		{
			canvasGroup.alpha = 1;
		}
		else
		{
			canvasGroup.alpha = 0.25f;
		}
	}
	#endregion

	#region Click
	public void OnClick()
	{
		ui.ins.popup.Add_Skin(Data, ui_popup_skin.State.none);
	}
	#endregion
}
