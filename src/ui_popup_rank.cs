/*
 * Rank popup. It shows the rank, the fish level range from Get_lvMin and Get_lvMax, and, in the
 * base dimension, icons for what that rank unlocks. The icons come from rank_contents_pair and are
 * shown through the sprite pool. The contents panel is hidden outside the base dimension or when
 * the rank has no entry.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ui_popup_rank : MonoBehaviour {

    public Text text_rank;
    public Text text_fish_stat;

    public GameObject panel_contents;
    public SimplePool<Sprite> pool;

    public Transform pool_parent;
    public GameObject pool_prefab;

    void Awake() {
        pool = new SimplePool<Sprite>(pool_prefab, pool_parent, false);
    }
    
    public void Open(int target_rank) {
        gameObject.SetActive(true);

        text_rank.text = target_rank.ToString();
        text_fish_stat.text = stringFormat.get_language("popup_rank_fish_stat", data.ins.setting.Get_lvMin(target_rank), data.ins.setting.Get_lvMax(target_rank));

        // Unlock icons are listed only in the base dimension. Elsewhere, and for ranks without an
        // entry, the panel is hidden.
        if (player.ins.dimension.is_base_dimension()) {
            if (data.ins.rank_unlock_info.rank_contents_pair.ContainsKey(target_rank)) {

                List<Sprite> rank_unlock_icons = new List<Sprite>();
                List<RankUnlockObject> rank_contents = data.ins.rank_unlock_info.rank_contents_pair[target_rank];

                // Only each unlock object's icon is passed to the pool, in list order.
                for (int i = 0, i_max = rank_contents.Count; i < i_max; i++) {
                    rank_unlock_icons.Add(rank_contents[i].icon);
                }

                panel_contents.SetActive(true);

                pool.Use_withList(rank_unlock_icons);
            } else {
                panel_contents.SetActive(false);
            }
        } else {
            panel_contents.SetActive(false);
        }

        UIWarningC4.C4full();
    }
}
