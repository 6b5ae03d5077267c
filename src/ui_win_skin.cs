/*
 * Lists every skin of the selected type in a pooled grid, owned skins first and then by name, with
 * one tab button per type. A tab switch is refused with an alert while that type's stat is not
 * usable. Each UI refresh event rebuilds the tab states, the cells and the total stat text.
 */
using CurrencySystem;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_skin : ui_win_base
{
	#region Instance Variables
	public Text text_info;

    SimplePool<data_skin_element> pool;
    public GameObject cell_prefab;
    public Transform cell_parent;
    public CanvasGroup cell_parent_canvas;

    public List<Button> buttons = new List<Button>();

    /// <summary>
    /// The field survives disable and enable, so reopening shows the last chosen type; before any
    /// choice it holds the enum's zero value.
    /// </summary>
    data_skin.Type type;

    IEnumerator cor;
    #endregion

    #region Event
	private void Awake()
	{
		pool = new SimplePool<data_skin_element>(cell_prefab, cell_parent, false);
	}
	private void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            // Set_Type checks again that the stored type is still usable. If it is not, Set_Type
            // alerts and leaves the type unchanged, and the next line still draws that type.
            Set_Type(type);
            Refresh_UI();
        }
    }
    private void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    #endregion

    #region Refresh
    public void Set_Type(int num)
    {
        Set_Type((data_skin.Type)num);
    }
    public void Set_Type(data_skin.Type type)
    {
        if (!player.ins.skin.Get_Stat(type).canUse())
        {
            ui.ins.alert.alert("alert_skin_notyet");
            return;
        }
        this.type = type;
        sound.ins.Play_Sfx("sfx_paper_pos");
        Refresh_UI();
    }


    void Refresh_UI()
    {
        int at = (int)type;
        // Button i stands for the type with value i, so the list order must match the enum order;
        // the current type's button is disabled.
        for (int i = 0, loopMax = buttons.Count; i < loopMax; ++i)
        {
            buttons[i].interactable = at != i;

            CanvasGroup group = buttons[i].GetComponent<CanvasGroup>();
            if (group != null)
            {
                if (player.ins.skin.Get_Stat((data_skin.Type)i).canUse())
                {
                    group.alpha = 1;
                    group.interactable = true;
                }
                else
                {
                    // A button for an unusable type fades to 10% and stops taking input; a button
                    // without a CanvasGroup only gets the selected-state rule.
                    group.alpha = 0.1f;
                    group.interactable = false;
                }
            }
        }

        // Sorting descending on a bool puts owned skins (true) before unowned ones.
        var sorted = data.ins.skin.list.Where(el => el.type == type)
            .OrderByDescending(el => player.ins.skin.dic[type].Contains(el))
            .ThenBy(el => el.name)
            .ToList();

        pool.Use_withList(sorted);

        text_info.text = stringFormat.get_language("total") + " : ";
        text_info.text += player.ins.skin.Get_Stat(type).multSum_toString();
	}

	void Refresh_Parent()
	{
		if(cor != null)
		{
			StopCoroutine(cor);
		}
		cor = IE_Refresh_Parent();
		StartCoroutine(cor);
	}
	IEnumerator IE_Refresh_Parent()
	{
		cell_parent_canvas.alpha = 0;
		yield return new WaitForSeconds(0.1f);
		while(cell_parent_canvas.alpha < 1)
		{
			cell_parent_canvas.alpha += Time.deltaTime * 3;
			yield return null;
		}
	}

	#endregion
}
