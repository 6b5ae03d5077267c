/*
 * Fish collection page filtered by type: Set_Type stores the type and redraws, disabling that
 * type's tab button. Cells are created on demand and reused, one for each fish of the type that
 * resides in the right dimension.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ui_win_rewards_fish : MonoBehaviour {

    public Button[] buttons;

    public GameObject cell_prefab;
    public Transform cell_parent;

    data_fish.Type type;
    List<ui_win_rewards_fish_cell> cells = new List<ui_win_rewards_fish_cell>();



    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Set_Type(data_fish.Type type)
    {
        this.type = type;
        sound.ins.Play_Sfx("sfx_paper_pos");

        Refresh_UI();
    }
    /// <summary>
    /// Lets a caller holding an int pick the type by its enum value.
    /// </summary>
    public void Set_Type(int num)
    {
        Set_Type((data_fish.Type)num);
    }

    void Refresh_UI()
    {
        var type_num = (int)type;
        var buttons_length = buttons.Length;
        for (var i = 0; i < buttons_length; i++)
        {
            // Assumes the buttons are ordered by enum value, so the button for the current type is
            // the disabled one.
            buttons[i].interactable = !(type_num == i);
        }

        var list_now = data.ins.fish.list.Where(fishes => fishes.type == type && fishes.resides_in_right_dimension).ToList();
		
        var cell_count = cells.Count;
        var now_count = list_now.Count;
        // The cell list only grows: with 5 cells and 3 fish, cells 3 and 4 are hidden and cells 0
        // to 2 are refreshed; with 2 cells and 3 fish, one cell is created.
        if (now_count > cell_count)
        {
            for (int i = 0; i < now_count - cell_count; i++)
            {
                var cellGo = Instantiate(cell_prefab);
                cellGo.transform.SetParent(cell_parent, false);
                cells.Add(cellGo.GetComponent<ui_win_rewards_fish_cell>());
            }
        }else if(now_count < cell_count)
        {
            for(int i = now_count; i < cell_count; i++)
            {
                cells[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < now_count; i += 1)
        {
            cells[i].gameObject.SetActive(true);
            cells[i].Refresh(list_now[i]);
        }
    }
}
