/*
 * Rank reward list. While enabled, each UI refresh makes sure one pooled cell exists for every
 * rank from 1 to 46, adding only the missing ones. Disabling clears the pool. Refresh_Target_UI
 * redraws a single rank's cell without rebuilding the list.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_rank : MonoBehaviour
{
    public SimplePool<int> pool;
    public Transform pool_parent;
    public GameObject pool_prefab;

    List<int> _ranks;
    List<int> ranks {
        get {
            if (_ranks == null) {
                _ranks = new List<int>();
                // Built once, on first read. The break at 47 ends the loop before adding 47, so
                // the list holds ranks 1 to 46.
                for (int i = 1; i <= 47; i++) {
                    if (i >= 47) break;
                    _ranks.Add(i);
                }
            }


            return _ranks;
        }
    }

    public static ui_win_rewards_rank ins;


    void Awake() {
        pool = new SimplePool<int>(pool_prefab, pool_parent, isActivate: false);
        if(ins == null) {
            ins = this;
        }
    }

    void OnEnable() {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded) {
            Refresh_UI();
        }
    }
    void OnDisable() {
        Refresher.UI.RemoveListener(Refresh_UI);
        pool.Destroy_All();
    }

    void Refresh_UI() {
        for(int i = 0; i < ranks.Count; i++) {
            // Cells are keyed by rank, so repeated refreshes never add a second cell for the same
            // rank.
            if(pool.Get_Element(ranks[i]) == null) {
                pool.Add_Use(ranks[i]);
            }
        }
    }

    Coroutine add_element_coroutine;

    public void Refresh_Target_UI(int current_rank) {
        // Skipped while the window is inactive. temp is null when that rank has no cell.
        if(gameObject.activeSelf && pool != null) {
            SimplePool_element<int> temp = pool.Get_Element(current_rank);
            if(temp != null) {
                temp.GetComponent<ui_win_rewards_rank_cell>().Refresh_Manual();
            }
        }
    }
}
