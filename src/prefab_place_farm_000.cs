/*
 * Shows a farm place with one skin instance per farm type, placed under a child named after the
 * type, and a gold reward button with a timer fill. Skin broadcasts rebuild the skins and the
 * per-second broadcast updates the reward display. On enable both run at once only if the player
 * data is loaded. Click_gold takes the reward and asks every UI listener to refresh.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using UnityEngine.UI;

public class prefab_place_farm_000 : MonoBehaviour
{

    Dictionary<data_farm.Type, Transform> _farm_parent;
    /// <summary>
    /// Built once, on first use; a type with no matching child maps to null.
    /// </summary>
    Dictionary<data_farm.Type, Transform> farm_parent
    {
        get
        {
            if (_farm_parent == null)
            {
                _farm_parent = new Dictionary<data_farm.Type, Transform>();
                foreach (data_farm.Type t in Enum.GetValues(typeof(data_farm.Type)))
                {
                    _farm_parent.Add(t, transform.FindChild(t.ToString()));
                }
            }
            return _farm_parent;
        }
    }

    Dictionary<data_farm.Type, GameObject> farm_prefab = new Dictionary<data_farm.Type, GameObject>();

    public ui_button button_gold;
    public Image img_gold_fill;
    public Text text_gold_fill_left;
    public Transform pos_gold_effect;

    void OnEnable()
    {
      
        Refresher.Skin.AddListener(Refresh_Skin);
        Refresher.Sec.AddListener(Refresh_Sec);
        if (player.isLoaded)
        {
            Refresh_Skin();
            Refresh_Sec();
        }
    }
    void OnDisable()
    {
        
        Refresher.Skin.RemoveListener(Refresh_Skin);
        Refresher.Sec.RemoveListener(Refresh_Sec);
    }

    private void Refresh_Skin()
    {
        //농장 스킨 변경
        foreach (data_farm.Type type in Enum.GetValues(typeof(data_farm.Type)))
        {
            string id = player.ins.farm.Get_selected_name(type);
            if (!farm_prefab.ContainsKey(type))
                farm_prefab.Add(type, null);
            // The instance is renamed to the selected id below. An unchanged selection keeps the
            // existing instance, and only a changed one is destroyed and replaced.
            if (farm_prefab[type] == null || farm_prefab[type].name != id)
            {
                if (farm_prefab[type] != null)
                {
                    Destroy(farm_prefab[type]);
                }
                farm_prefab[type] = Instantiate(player.ins.farm.Get_selected_prefab(type));
                farm_prefab[type].name = id;
                farm_prefab[type].transform.SetParent(farm_parent[type]);
                farm_prefab[type].transform.localPosition = Vector3.zero;
            }
        }
    }

    void Refresh_Sec()
    {
        //시간마다 변경될 수 있는 것들

        //보상 가능 여부
        bool can_take = player.ins.farm.reward_canGet;
        button_gold.interactable = can_take;

        double cur = player.ins.farm.reward_time_need;
        double max = player.ins.farm.reward_time_max;
        
        // The fill is cur/max, so 1800 of 3600 gives 0.5; the label reads Max once cur reaches 0.
        img_gold_fill.fillAmount = (float)(cur / max);
        text_gold_fill_left.text = (cur <= 0) ? "Max" : stringFormat.sec_toTime((int)cur);
    }


    public void Click_gold()
    {
        if (!player.ins.farm.reward_canGet)
            return;
        player.ins.farm.Get_reward(pos_gold_effect.position);

        Refresher.UI.Invoke();
    }
}
