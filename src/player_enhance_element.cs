/*
 * Player's saved level for one enhancement definition. Reads and writes "lv" in JSON. Upgrade pays
 * the formula cost for the current level, up to the manager's current max. Refund gives back one
 * level's amount when the currency can hold it. The level is also turned into a stat value and a
 * localized description.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using UnityEngine;



public class player_enhance_element
{
    public player_enhance_element(data_enhance_element data, JSONNode json)
    {
        element = data;
        lv = 0;
        // When "lv" is missing, the level stays 0.
        if (json["lv"] != null) lv = json["lv"].AsInt;
    }

    public data_enhance_element element { get; private set; }
    public ObscuredInt lv;

    public JSONNode toJson()
    {
        JSONNode json = new JSONClass();
        json["lv"].AsInt = lv;
        return json;
    }

    public bool isLvMax { get { return lv >= element.upgrade_manager.lv_max_now; } }
    public CurNumPair Upgrade_need { get { return element.upgrade_manager.upgrade_cost_formular.getUpgradeCost(lv); } }
    public void Upgrade() {
        // At or above max the call returns silently, with no alert.
        if (lv >= element.upgrade_manager.lv_max_now) return;
        // The cost is taken for the level before the increment.
        CurNumPair need = Upgrade_need;
        if (!player.ins.currency.Can_Use(need)) {
            ui.ins.alert.alert("alert_no_currency", true);
            return;
        }
        player.ins.currency.Use(need);
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        lv++;
    }

    public CurNumPair Refund_need { get { return element.upgrade_manager.upgrade_cost_formular.getRefundCost(lv); } }
    public void Refund() {
        // Nothing to refund at level 0.
        if (lv <= 0) {
            return;
        }
        CurNumPair need = Refund_need;
        // If the currency can't take the refund, the level is kept and an alert is shown instead.
        if (player.ins.currency.Can_Add(Refund_need)) {
            player.ins.currency.Add(need, Vector3.zero, true);
            lv--;
        }
        else {
            ui.ins.alert.alert("alert_max_amber", true);
        }
    }

    public float Get_stat_now()
    {
        return element.upgrade_manager.buff_stat_formular.Calculate(lv);
    }

    public string Get_Stat_Info()
    {
        float value = 0;
        // A sum stat is a fraction shown as a percent (0.05 shows 5). Otherwise the stat is a
        // multiplier shown as a percent gain (1.05 shows 5). "0.##" keeps at most two decimals.
        if (element.upgrade_manager.buff_stat_formular.op_type == BuffStatFormular.OperationType.sum)
        {
            value = Get_stat_now() * 100f;
        } else
        {
            value = (Get_stat_now() - 1f)*100f;
        }
        return stringFormat.get_language("info_" + element.name, (value).ToString("0.##"));
    }
}
