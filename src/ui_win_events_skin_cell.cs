/*
 * Pooled cell for one event skin that shows its icon, price and rank markers and opens the skin
 * popup on click. Its button is disabled once the player owns the skin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_events_skin_cell : SimplePool_element<data_skin_element> {

    public ui_button button;
    public Image img_icon;
    public Text text_price;

    public List<GameObject> list_rank;

    public override void Instantiate()
    {
        img_icon.sprite = Data.icon;
        text_price.text = Data.events.currency.toStringFormat(Data.events.skin_price, true);

        int num = list_rank.Count;
        for (int i = 0; i < num; i++)
        {
            // Shows markers 0 through rank_max, so rank_max 2 lights the first three.
            list_rank[i].SetActive(i <= Data.rank_max);
        }

        Refresh_UI();
    }

	void OnEnable() {
		Refresher.UI.AddListener (Refresh_UI);
		Refresh_UI ();
	}
	void OnDisable() {
		Refresher.UI.RemoveListener (Refresh_UI);
	}

	public void Refresh_UI() {
		// Keeps OnEnable from failing before any Data is assigned.
		if (Data != null) {
			button.interactable = !(player.ins.skin.dic [Data.type].Contains (Data));
		}
	}

    public void OnClick()
    {
        ui.ins.popup.Add_Skin(Data, ui_popup_skin.State.events);
    }



}
