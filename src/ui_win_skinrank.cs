/*
 * Lists owned, gem-priced skins that can still rank up, cheapest next upgrade first, and shows the
 * player's gem count. With the filter toggle off, only the cheapest upgradable skin of each type
 * is kept. Cells are created on demand, reused and hidden when extra, and an empty list swaps the
 * scroll view for a no-skin message.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using CurrencySystem;

public class ui_win_skinrank : ui_win_base
{
	#region Instance Variables
	List<ui_win_skinrank_cell> cells = new List<ui_win_skinrank_cell>();

	public GameObject cell_prefab;
	public Transform cell_parent;
	public Text text_gem;
	public GameObject obj_scrollRect;
	public GameObject obj_noSkin;
	public Toggle toggle_filter;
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
		text_gem.text = string.Format("{0} : {1}", stringFormat.get_language("own"), data.ins.currecny.gem.toStringFormat(player.ins.currency.gem.num, true));

		// The sort key is the amount of the upgrade price at each skin's current rank, so the
		// first match for each type below is its cheapest upgrade.
		var datas = data.ins.skin.list.Where(s => player.ins.skin.dic[s.type].Contains(s) && player.ins.skin.Get_Rank(s) < s.rank_max
			&& s.price.currency == data.ins.currecny.gem).OrderBy(s => s.price_upgrade(player.ins.skin.Get_Rank(s)).num).ToList();

		if (!toggle_filter.isOn)
		{
			List<data_skin_element> tmps = new List<data_skin_element>();
			// In the filtered view, rows follow the enum order of the types rather than the price.
			foreach(data_skin.Type type in System.Enum.GetValues(typeof(data_skin.Type)))
			{
				bool Filter(data_skin_element skin)
				{
					return skin.type == type;
				}

				var data = datas.Where(Filter).FirstOrDefault();
				if(data != null)
				{
					tmps.Add(data);
				}
			}
			datas = tmps;
		}



		int dataCount = datas.Count;
		int cellCount = cells.Count;

		if (dataCount > 0)
		{
			obj_scrollRect.SetActive(true);
			obj_noSkin.SetActive(false);

			// Looping to the larger count creates cells when data outnumbers them and hides the
			// leftovers otherwise; with 2 items and 5 cells, cells 2-4 are hidden.
			for (int i = 0, loopMax = Mathf.Max(dataCount, cellCount); i < loopMax; ++i)
			{
				if (i >= cellCount)
				{
					var obj = Instantiate(cell_prefab);
					obj.transform.SetParent(cell_parent, false);
					cells.Add(obj.GetComponent<ui_win_skinrank_cell>());
					++cellCount;
				}

				if (i < dataCount)
				{
					cells[i].gameObject.SetActive(true);
					cells[i].Refresh(datas[i]);
				}
				else
				{
					cells[i].gameObject.SetActive(false);
				}
			}
		}
		else
		{
			obj_scrollRect.SetActive(false);
			obj_noSkin.SetActive(true);
		}
	}
	#endregion

	#region Click
	public void OnClick_Tutorial()
	{
		ui.ins.popup.Add_tutorial("tutorial_skinrank");
	}

	public void Click_toggle_filter()
	{
		Refresh_UI();
	}
	#endregion
}
