/*
 * Pooled row for one level of a mastery: Instantiate writes the level label, the localized info
 * and the tutorial button. Refresh_UI dims the row until the player's level in that mastery passes
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_mastery_cell : SimplePool_element<ui_win_mastery.MasteryLvPair>
{

    public Text text_lv;
    public Text text_info;
    public ui_button button_tutorial;
    public CanvasGroup canvasGroup;

    data_tutorial_element tutorial;

    public override void Instantiate()
    {
        // Data.lv is zero-based, so lv 0 shows as LV 1.
        text_lv.text = string.Format("<green>LV</green> <size=16>{0}</size>", Data.lv + 1);

        // Builds keys such as info_<mastery>_002 for lv 2.
        var mastery_lv_info = string.Format("info_{0}_{1:000}", Data.mastery.name, Data.lv);
        text_info.text = stringFormat.get_language(mastery_lv_info);

        tutorial = Data.mastery.Get_tutorial(Data.lv);
        if (tutorial != null)
        {
            button_tutorial.gameObject.SetActive(true);
        }
        else
        {
            button_tutorial.gameObject.SetActive(false);
        }

        Refresh_UI();
    }

	void OnEnable()
	{
		Refresher.UI.AddListener (Refresh_UI);
		Refresh_UI ();
	}
	void OnDisable()
	{
		Refresher.UI.RemoveListener (Refresh_UI);
	}

	public void Refresh_UI()
	{
        var mastery_lv = Data;
        // Skips rows whose pair carries no mastery.
        if (mastery_lv.mastery != null)
        {
            // A row counts as reached once the player's level exceeds its lv: player level 2
            // lights rows 0 and 1 and dims row 2 onward.
            if (player.ins.mastery.dic[Data.mastery.name] <= Data.lv)
            {
                text_lv.GetComponent<Outline>().enabled = false;
                canvasGroup.alpha = 0.3f;
            }
            else
            {
                text_lv.GetComponent<Outline>().enabled = true;
                canvasGroup.alpha = 1;
            }
        }

    }

    public void OnClick_tutorial()
    {
        if(tutorial != null)
        {
            ui.ins.popup.Add_tutorial(tutorial.name);
        }
    }

}
