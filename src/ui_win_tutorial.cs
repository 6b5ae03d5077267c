/*
 * On each enable, fills the pool with one entry per distinct tutorial group that has a
 * menu-visible tutorial, in ascending group order.
 */
using System.Linq;
using UnityEngine;

public class ui_win_tutorial : ui_win_base
{
    #region Instance Variables
    public SimplePool<int> pool_group;
    public GameObject prefab_group;
    public Transform cell_parent;
    #endregion

    private void Awake()
    {
        pool_group = new SimplePool<int>(prefab_group, cell_parent, false);
    }
    private void OnEnable()
    {
        var groups = data.ins.tutorial.dic.Values.Where(a => a.menu_visible).OrderBy(a => a.group).Select(a => a.group).Distinct().ToList();
        pool_group.Use_withList(groups);
    }
}
