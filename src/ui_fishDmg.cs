using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Floating damage numbers over the fish, from a pool of ui_fishDmg_cell children. Shown only
/// while the damage setting is on.
/// </summary>
public class ui_fishDmg : MonoBehaviour
{
    public int pool_max;
    public GameObject prefab;
    /// <summary>
    /// Where every number starts, over the fish.
    /// </summary>
    public Transform pos_start;

    // Drift each cell applies per frame: up by power_ver plus a random extra between
    // power_ver_min and power_ver_max, sideways by up to power_hor either way, for time seconds.
    public float power_ver;
    public float power_ver_min;
    public float power_ver_max;
    public float power_hor;
    public float time;

    private List<ui_fishDmg_cell> cell_pool = new List<ui_fishDmg_cell>();

    void Awake()
    {
        for (int i = 0; i < pool_max; i++)
        {
            cell_pool.Add(New_Cell());
        }
    }

    /// <summary>
    /// Cells are children, so each finds this parent with GetComponentInParent.
    /// </summary>
    ui_fishDmg_cell New_Cell()
    {
        GameObject obj = Instantiate(prefab);
        obj.transform.SetParent(transform, false);
        obj.SetActive(false);
        return obj.GetComponent<ui_fishDmg_cell>();
    }

    /// <summary>
    /// An empty pool makes a new cell, so no hit goes unshown; surplus cells are destroyed when
    /// they come back.
    /// </summary>
    public void Play(double dmg, bool isCrit)
    {
        if (!addon.ins.setting.damage) return;

        ui_fishDmg_cell cell;
        if (cell_pool.Count > 0)
        {
            cell = cell_pool[0];
            cell_pool.RemoveAt(0);
        }
        else
        {
            cell = New_Cell();
        }

        cell.gameObject.SetActive(true);
        cell.Play(dmg, pos_start.position, isCrit);
    }

    /// <summary>
    /// A cell is destroyed rather than pooled once the pool is at pool_max.
    /// </summary>
    public void Set_using_to_pool(ui_fishDmg_cell cell)
    {
        if (cell_pool.Count >= pool_max)
        {
            Destroy(cell.gameObject);
        }
        else
        {
            cell.gameObject.SetActive(false);
            cell_pool.Add(cell);
        }
    }
}
