/*
 * Holds one relic's level and its leftover points toward the next level, read from and written to
 * a JSON node with lv and num keys. Points come either directly or by consuming the relic's item,
 * and any overflow carries into further levels up to the max.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_relic_element
{
    public player_relic_element(data_relic_element data, JSONNode json)
    {
        this.element = data;
        this.lv = 0;
        // Missing keys leave lv and num at 0, so a relic without saved data starts empty.
        if (json["lv"] != null)
        {
            this.lv = json["lv"].AsInt;
        }
        this.num = 0;
        if (json["num"] != null)
        {
            this.num = json["num"].AsInt;
        }
    }
    public data_relic_element element { get; private set; }
    public ObscuredInt lv { get; private set; }
    public ObscuredInt num { get; private set; }

    public JSONNode toJson()
    {
        JSONNode json = new JSONClass();
        json["lv"].AsInt = lv;
        json["num"].AsInt = num;
        return json;
    }

    public bool isLvMax
    {
        get
        {
            return lv >= element.lv_max;
        }
    }
    public void Add(int num, Vector3 effect_pos, bool isWorldPos)
    {
        if (isLvMax) return;

        //이펙트
        ui.Effect(element, num, effect_pos, isWorldPos);

        //레벨업 코드
        this.num += num;
        // Points carry over from level to level. If Get_needNum gave 3 at level 0 and 5 at level
        // 1, adding 9 points would leave 9 - 3 = 6 at level 1 and then 6 - 5 = 1 at level 2. On
        // reaching lv_max the level is clamped and the leftover points are cleared.
        while (this.num >= element.Get_needNum(lv))
        {
            this.num -= element.Get_needNum(lv);
            lv++;
            sound.ins.Play_Sfx("sfx_fx_upgrade");
            if (isLvMax)
            {
                lv = element.lv_max;
                this.num = 0;
            }
        }
    }

    public void Add_withItem(Vector3 effect_pos, bool isWorldPos)
    {
        if (isLvMax) return;
        if (!player.ins.inven.Can_Consume(element.needItem))
        {
            ui.ins.alert.alert("alert_no_currency", true);
            return;
        }
        // The item is used up before the level is added; at max level nothing is used.
        player.ins.inven.Consume(element.needItem);

        Add(1, effect_pos, isWorldPos);
    }


    //stat displaying
    public float Get_stat_now()
    {
        // Grows linearly with level: stat_mult 0.05 at level 4 gives 0.2.
        return element.stat_mult * lv;
    }

    //god mode
    public void godmod_set_max_level()
    {
        lv = element.lv_max;
    }
    public void godmod_reset_level()
    {
        lv = 0;
    }
}
