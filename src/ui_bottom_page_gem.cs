/*
 * Lists every relic through a SimplePool that is refilled from data.ins.relic.list on each
 * Refresher.UI broadcast, and offers a random-draw button. Awake builds the pool before the first
 * OnEnable refresh needs it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_gem : MonoBehaviour
{
    public GameObject cell_prefab;
    public Transform cell_parent;
    public ui_button button_random;

    public SimplePool<data_relic_element> pool;

    public data_place_element place_special_003;

    #region Unity function
    void Awake()
    {
        pool = new SimplePool<data_relic_element>(cell_prefab, cell_parent, false);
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
        pool.Use_withList(data.ins.relic.list);
    }

    public void OnClick_Random()
    {
        // Ten random draws for gems; the relics fly from the button.
        player.ins.relic.Add_Randoms(button_random.transform.position, false);
        // Broadcasts so that this list and every other listener show the new relics.
        Refresher.UI.Invoke();
    }
}
