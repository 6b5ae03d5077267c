/*
 * Animates a level counter from an origin level up to a target level, above a list of level
 * rewards. The reward list comes from "fish_infinite_000". It is built in Awake and rebuilt on
 * every Open. The reward cells read lv_origin and lv_now from this popup to decide which rewards
 * are already reached and when a new one is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_infinite : MonoBehaviour {

    int lv_target;
    public int lv_origin { get; private set; }
    public int lv_now { get; private set; }

    public Text text_lv;

    public SimplePool<data_fish_infinite_element.LvRewardPair> pool;

    public Transform pool_parent;
    public GameObject pool_prefab;

    void Awake() {

        pool = new SimplePool<data_fish_infinite_element.LvRewardPair>(pool_prefab, pool_parent, false);
        pool.Use_withList((data.ins.fish.dic["fish_infinite_000"] as data_fish_infinite_element).reward_list);
    }

    IEnumerator cor = null;
    public void Open(int lv_origin, int lv_target) {

        // Reward cells read lv_origin in their Instantiate, so it is assigned before the pool is
        // refilled.
        this.lv_origin = lv_origin;

        gameObject.SetActive(true);

        pool.Destroy_All();
        pool.Use_withList((data.ins.fish.dic["fish_infinite_000"] as data_fish_infinite_element).reward_list);

        if (cor != null) {
            StopCoroutine(cor);
            cor = null;
        }
        
        lv_now = lv_origin;

        // If the target is not above the origin, nothing is animated and the counter just shows
        // the origin level.
        if (lv_target <= lv_now) {
            this.lv_target = lv_now;
            text_lv.text = lv_now.ToString();
            return;
        }

        this.lv_target = lv_target;

        cor = IE_Play();
        StartCoroutine(cor);
    }

    IEnumerator IE_Play() {

        Debug.Log("Now : " + lv_now + ", Target : " + lv_target);

        float lv_now_float = lv_now;

        while (lv_now < lv_target) {

            yield return null;

            // Each frame closes about 3 × deltaTime of the remaining gap. For example, from 10
            // toward 20 at dt = 0.016 the value moves to 10.48, and lv_now stays 10 because the
            // cast truncates.
            lv_now_float = Mathf.Lerp(lv_now_float, lv_target, Time.deltaTime * 3f);

            // Lerp alone would only approach the target. The snap within 0.1 lets lv_now reach
            // lv_target and ends the loop.
            if (lv_target - lv_now_float <= .1f) {
                lv_now_float = lv_target;
            }
            lv_now = (int)lv_now_float;

            text_lv.text = lv_now.ToString();

            Debug.Log("Lv_Now_Float : " + lv_now_float);
        }

        yield break;
    }
}
