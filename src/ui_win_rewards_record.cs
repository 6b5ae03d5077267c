/*
 * Lists the player's records as a column of cells. It redraws on enable once the player is loaded,
 * and on every global UI refresh. Cells are created only when more are needed and are never
 * destroyed; surplus cells are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ui_win_rewards_record : MonoBehaviour
{
    public GameObject cell_prefab;
    public Transform cell_parent;

    List<ui_win_rewards_record_cell> cells = new List<ui_win_rewards_record_cell>();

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

    void Refresh_UI()
    {
        // Cell i shows the record at position i of the dictionary's key order.
        List<string> record_names = player.ins.record.dic.Keys.ToList<string>();

        int current_cells_count = this.cells.Count;
        int target_cells_count = player.ins.record.dic.Count;

        if (target_cells_count > current_cells_count)
        {
            // Example: with 3 cells and 5 records, 2 cells are created. If the count later drops
            // to 2 records, cells 2 to 4 are hidden.
            int difference_cells_count = target_cells_count - current_cells_count;
            for (int i = 0; i < difference_cells_count; i++)
            {
                GameObject instance = Instantiate(this.cell_prefab) as GameObject;
                instance.transform.SetParent(this.cell_parent, false);
                this.cells.Add(instance.GetComponent<ui_win_rewards_record_cell>());
            }

            current_cells_count = cells.Count;
        }

        for (int i = 0; i < current_cells_count; i++)
        {
            if (i < target_cells_count)
            {
                this.cells[i].gameObject.SetActive(true);
                this.cells[i].Refresh(player.ins.record.dic[record_names[i]]);
            }
            else
            {
                this.cells[i].gameObject.SetActive(false);
            }
        }
    }
}
