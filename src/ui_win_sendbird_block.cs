/*
 * Lists the users on the chat ban list with one reusable cell per entry. It redraws on enable and
 * on each global UI refresh. The cell pool only grows, and cells past the list length are hidden.
 * Example: if an unban shrinks the list from 4 to 3, the fourth cell is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_win_sendbird_block : MonoBehaviour
{
    public GameObject cell_prefab;
    public Transform cell_parent;

    List<ui_win_sendbird_block_cell> cells = new List<ui_win_sendbird_block_cell>();

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh);

        // Unlike the record list, this runs without a player.isLoaded check and reads only the
        // add-on's list_ban.
        this.Refresh();
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh);
    }

    void Refresh()
    {
        int current_cells_count = this.cells.Count;
        int target_cells_count = addon.ins.sendbird.list_ban.Count;

        if (target_cells_count > current_cells_count)
        {
            int difference_cells_count = target_cells_count - current_cells_count;
            for (int i = 0; i < difference_cells_count; i++)
            {
                GameObject instance = Instantiate(this.cell_prefab) as GameObject;
                instance.transform.SetParent(this.cell_parent, false);
                this.cells.Add(instance.GetComponent<ui_win_sendbird_block_cell>());
            }

            current_cells_count = cells.Count;
        }

        for (int i = 0; i < current_cells_count; i++)
        {
            if (i < target_cells_count)
            {
                this.cells[i].gameObject.SetActive(true);
                this.cells[i].Refresh(addon.ins.sendbird.list_ban[i].id, addon.ins.sendbird.list_ban[i].nickname);
            }
            else
            {
                this.cells[i].gameObject.SetActive(false);
            }
        }
    }
}
