/*
 * One pooled tutorial group header that fills its own nested pool with the group's menu-visible
 * tutorials, sorted by their order value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_tutorial_group : SimplePool_element<int>
{
    #region Instance Variables
    public SimplePool<data_tutorial_element> pool;
    public GameObject prefab;
    public Transform parent;

    public Text text_title;
    #endregion

    private void Awake()
    {
        pool = new SimplePool<data_tutorial_element>(prefab, parent, false);
    }

    public override void Instantiate()
    {
        this.gameObject.name = Data.ToString();
        // The group number is padded to two digits for the language key, so group 3 looks up
        // tutorialgroup_03.
        text_title.text = stringFormat.get_language(string.Format("tutorialgroup_{0:00}", Data)); 

        var alist = data.ins.tutorial.dic.Values.Where(a => a.group == Data && a.menu_visible).OrderBy(a => a.order).ToList();
        pool.Use_withList(alist);
    }
}
