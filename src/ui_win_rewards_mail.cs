/*
 * Mail list that rebinds a pool of cells to player.ins.mail.list on every UI refresh and shows
 * panel_empty when the list has no entries.
 */
using UnityEngine;

public class ui_win_rewards_mail : MonoBehaviour {

    public SimplePool<player_mail_element> pool;
    public Transform pool_parent;
    public GameObject pool_prefab;

    public GameObject panel_empty;

    void Awake()
    {
        // The pool is created in Awake so it exists before the first refresh in OnEnable.
        pool = new SimplePool<player_mail_element>(pool_prefab, pool_parent, false);
    }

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
        pool.Use_withList(player.ins.mail.list);

        panel_empty.SetActive(player.ins.mail.list.Count <= 0);
    }

}
