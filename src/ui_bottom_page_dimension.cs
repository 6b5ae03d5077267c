/*
 * Lists every enhance entry through a SimplePool of cells built from cell_prefab under
 * cell_parent. Awake creates the pool before OnEnable first uses it, and each Refresher.UI
 * broadcast hands the full data.ins.enhance.list to the pool again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_dimension : MonoBehaviour
{
    public GameObject cell_prefab;
    public Transform cell_parent;

    public SimplePool<data_enhance_element> pool;

    #region Unity function
    void Awake()
    {
        pool = new SimplePool<data_enhance_element>(cell_prefab, cell_parent, false);
    }

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded) { Refresh_UI(); }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    #endregion

    void Refresh_UI()
    {
        pool.Use_withList(data.ins.enhance.list);
    }
}
