/*
 * Holds the player's runtime state for currencies, places, crafts and records, pairing each data
 * entry from data.ins with the player's own values. Currency additions are capped at the entry's
 * max and can divert the excess to mail, while spending clamps to min and feeds records and quest
 * tasks. Place levels are bought and refunded through the player's currency, and a special place's
 * charge time grows with its linked craft's level. The craft and record MonoBehaviours register
 * Save and Load on Refresher events in Awake, rebuild their state from player.ins.json on load and
 * write it back on save.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ItemNumPair {
    public data_item_element element;
    public ObscuredInt num;
    public ItemNumPair() {
        this.element = null;
        this.num = 0;
    }
    /// <summary>
    /// Resolves the item element by name through data.ins.item instead of taking it directly.
    /// </summary>
    public ItemNumPair(string name, int num) {
        this.element = data.ins.item.Get_element(name, false);
        this.num = num;
    }
    public ItemNumPair(data_item_element element, int num) {
        this.element = element;
        this.num = num;
    }
}

/// <summary>
/// Player-side amount of one currency, with the total spent kept in num_used; the data entry
/// supplies min, max, init and the unlock rules.
/// </summary>
public class player_currency_element {
    public player_currency_element(string element_name, double num, double num_used) {
        // Indexes the currency dictionary directly, so an unknown name throws
        // KeyNotFoundException.
        element = data.ins.currecny.dic[element_name];
        this.num = num;
        this.num_used = num_used;
    }

    public ObscuredDouble num { get; private set; }
    public ObscuredDouble num_used { get; private set; }
    public data_currency_element element { get; private set; }
    /// <summary>
    /// Checks only against max and ignores the unlock state, so true doesn't mean Add will change
    /// anything.
    /// </summary>
    public bool Can_Add(double num) {
        return this.num + num <= element.max;
    }
    public void Add(double num) {
        Add(num, null, false);
    }
    /// <summary>
    /// Adds num capped to the room left below max. A locked currency is skipped unless its data
    /// allows adding while locked, negative amounts become zero, and a full currency returns early.
    /// When num reaches or passes the room, the max alert fires and only the room is added: with
    /// max 100 and 90 held, adding 15 adds 10 and alerts, while adding 5 adds 5 silently. The
    /// effect plays only when a position is given, and it shows the capped amount.
    /// </summary>
    public void Add(double num, Vector3? effect_pos, bool isWorldPos = true) {
        if (!element.ignoreUnlockConditionOnAdd && !element.check_currency_unlocked())
            return;


        if (num < 0d) {
            num = 0;
        }
        double overflow = element.max - this.num;
        if (overflow <= 0)
            return;

        if (overflow <= num) {
            ui.ins.alert.alert("alert_max_" + element.name_withoutPrefix, true);
            num = overflow;
        }

        this.num += num;
        if (effect_pos.HasValue)
            ui.Effect(element, num, effect_pos.Value, isWorldPos);
    }
    /// <summary>
    /// Splits the amount at the room left: the excess becomes a mail entry labelled by the overflow
    /// argument, and the rest goes through Add. With max 100, 90 held and num 25, 15 is mailed and
    /// 10 added, and because 10 fills the room Add also raises the max alert.
    /// </summary>
    public void Add_Mail(double num, Vector3? effect_pos, bool isWorldPos, string overflow) {
        var overflow_num = element.max - this.num;
        if (overflow_num < num) {
            var isOver = num - overflow_num;
            num = overflow_num;
            player.ins.mail.Add(new CurNumPair(element, isOver), overflow);
            ui.ins.alert.alert("mail_added", false);
        }

        Add(num, effect_pos, isWorldPos);
    }
    /// <summary>
    /// Use never refuses, so this check is the only thing that keeps spending from going below min.
    /// </summary>
    public bool Can_Use(double num) {
        return this.num - num >= element.min;
    }
    /// <summary>
    /// Subtracts num and then clamps the held amount into [min, max], while num_used grows by the
    /// full num. The spend is floored to an int for the record keyed "record_" plus the currency
    /// name and for the quest task, so Use(2.7) counts as 2.
    /// </summary>
    public void Use(double num) {
        this.num -= num;
        num_used += num;
        if (this.num < element.min) {
            this.num = element.min;
        }
        else if (this.num > element.max) {
            this.num = element.max;
        }

        int used_num = (int)System.Math.Floor(num);
        player.ins.record.Add_num(string.Format("record_{0}", this.element.name), used_num);
        player.ins.quest.Add_Task(this.element.name, used_num);
    }
    public void Reset() {
        num = element.init;
        num_used = 0;
    }
    public bool isFull {
        get {
            return (double)num >= (double)element.max;
        }
    }
    public string toStringFormat(bool withIcon = true) {
        return element.toStringFormat(num, withIcon);
    }

    /// <summary>
    /// Passes the max itself, and Add caps it to the room left, so an unlocked currency ends up
    /// exactly full.
    /// </summary>
    public void Godmod_GetMax() {
        if (!godmod.ins.isGodmod) return;

        Add(element.max, Vector3.zero, true);

    }
    /// <summary>
    /// Sets the amount to zero directly, below any min, then refreshes the UI.
    /// </summary>
    public void Godmod_RemoveAll() {

        this.num = 0;
        ui.ins.alert.alert("!!!!PEARL REMOVED!!!!!!", true);

        Refresher.UI.Invoke();
    }
}

/// <summary>
/// Player state for one place: its level, when its next charge is ready, and a stored random value.
/// </summary>
public class player_place_element {
    public player_place_element(string name, int time_charge_next, int rand, int lv) {
        this.place = data.ins.place.dic[name];
        this.time_charge_next = time_charge_next;
        this.rand = rand;
        this.lv = lv;
    }

    public data_place_element place { get; private set; }
    public ObscuredInt time_charge_next { get; private set; }

    public ObscuredInt rand { get; private set; }
    public ObscuredInt lv;
    private float refund_rate = 0.9f;
    /// <summary>
    /// lv can sit above the currently unlocked max; stat calculations use the smaller of the two.
    /// </summary>
    public int lv_now {
        get {
            return Mathf.Min(lv, place.upgrade_manager.lv_max_now);
        }
    }

    #region CHARGE
    public bool charge_isReady {
        get {
            return place.chargeable_place && player.ins.time.passed >= time_charge_next;
        }
    }
    /// <summary>
    /// Time left is rounded up, so 3.2 remaining gives 4; it is zero once ready.
    /// </summary>
    public int charge_time_left {
        get {
            return charge_isReady ? 0 : Mathf.CeilToInt((float)(time_charge_next - player.ins.time.passed));
        }
    }
    /// <summary>
    /// Schedules the next charge at the current time plus the place's charge time, truncated to
    /// int. The flag lets callers restart the timer when the charge isn't ready.
    /// </summary>
    public void Use_charge(bool ignoreChargeIsReady) {
        if (!ignoreChargeIsReady && !charge_isReady)
            return;

        time_charge_next = (int)(player.ins.time.passed + place.charge_time_now());
    }
    public void Use_charge() { 
        Use_charge(false);
    }
    /// <summary>
    /// Unity's integer Random.Range excludes max, so the stored value lies in [min, max-1].
    /// </summary>
    public void Set_Rand_int(int min, int max) {
        rand = Mathf.RoundToInt(UnityEngine.Random.Range(min, max));
    }
    #endregion

    #region Upgrade  
    public CurNumPair Upgrade_need {
        get {
            return place.upgrade_manager.upgrade_cost_formular.getUpgradeCost(lv);
        }
    }

    public void Upgrade() {
        // Upgrades stop once lv reaches the unlocked max.
        if (place.upgrade_manager.lv_max_now <= lv) return;

        // The cost is priced at the current lv before the increment, and nothing happens when the
        // player can't pay.
        var cost = Upgrade_need;
        if (player.ins.currency.Can_Use(cost)) {
            player.ins.currency.Use(cost);
            lv++;
        }
    }
    public CurNumPair Refund_need {
        get {
            return place.upgrade_manager.upgrade_cost_formular.getRefundCost(lv);
        }
    }
    /// <summary>
    /// Pays back the refund priced at the current lv and drops one level. If the currency has no
    /// room for the refund, the level stays and a fixed max alert shows instead.
    /// </summary>
    public void Refund() {
        if (lv <= 0) return;

        var refund = Refund_need;
        if (player.ins.currency.Can_Add(Refund_need)) {
            player.ins.currency.Add(refund, Vector3.zero, true);
            lv--;
        }
        else {
            ui.ins.alert.alert("alert_max_amber", true);
        }
    }
    public float Get_Stat_Sum() {
        return place.upgrade_manager.buff_stat_formular.Calculate(lv_now);
    }
    /// <summary>
    /// Sum-type formulas show the stat as a percentage. Other types treat it as a multiplier and
    /// show only the gain, so 0.15 becomes 15 and a multiplier of 1.25 becomes 25. Results under
    /// 1000 keep up to two decimals; larger ones use the big-number format.
    /// </summary>
    public string Get_Stat_Info() {
        float result = 0;
        if (place.upgrade_manager.buff_stat_formular.op_type == BuffStatFormular.OperationType.sum) {
            result = Get_Stat_Sum() * 100;
        }
        else {
            result = (Get_Stat_Sum() - 1) * 100;
        }

        if (result < 1000) {
            return stringFormat.get_language("info_" + place.name, result.ToString("0.##"));
        }
        else {
            return stringFormat.get_language("info_" + place.name, stringFormat.bigNum_toString(result));
        }
    }

    /// <summary>
    /// The craft that drives this place's upgrades: the linked craft for special places, the
    /// player's farm craft for farm places, otherwise null.
    /// </summary>
    public data_craft_element craft {
        get {
            if (place is data_place_element_special) {
                return (place as data_place_element_special).crafts_for_upgrade;
            }
            else if (place.type == data_place.Type.farm) {
                return player.ins.farm.craft;
            }
            else {
                return null;
            }
        }
    }

    /// <summary>
    /// Only special places report a craft level; farm places return 0 even though craft returns one
    /// for them.
    /// </summary>
    public int craft_lv {
        get {
            if (place is data_place_element_special) {

                var craft = (place as data_place_element_special).crafts_for_upgrade;
                return craft != null ? player.ins.craft.Get_element(craft).lv : 0;
            }
            else {
                return 0;
            }
        }
    }

    #endregion

    /// <summary>
    /// Jumps lv straight to the unlocked max without charging any currency.
    /// </summary>
    public void Godmod_LvMax() {
        if (!godmod.ins.isGodmod) return;

        this.lv = place.upgrade_manager.lv_max_now;
    }


}

public class data_place_element_harbor : data_place_element {
    public List<data_skin_element> skin;
}

public class data_place_element_special : data_place_element {
    public data_craft_element crafts_for_upgrade;

    /// <summary>
    /// Scales the base charge time by the linked craft's level: charge_time 60, mult 0.5 and craft
    /// level 2 give 60 × (1 + 1) = 120. Without a linked craft the base time is used.
    /// </summary>
    public override double charge_time_now() {
        return crafts_for_upgrade != null ? charge_time * (1 + (crafts_for_upgrade as data_craft_element_special).mult * craft_lv) : charge_time;
    }
    public int craft_lv {
        get {
            return crafts_for_upgrade != null ? player.ins.craft.Get_element(crafts_for_upgrade).lv : 0;
        }
    }
}

/// <summary>
/// Holds the player's progress list, with one element for each craft defined in data.ins.craft.
/// </summary>
public class player_craft : MonoBehaviour {
    private void Awake() {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }
    public List<player_craft_element> elements;

    /// <summary>
    /// Recreates every element from data, so crafts that have no saved entry start at lv 0 with no
    /// items, and saved keys without a matching craft are not read.
    /// </summary>
    public void Load() {
        elements = new List<player_craft_element>();

        foreach (var it in data.ins.craft.elements) {
            elements.Add(new player_craft_element(it, player.ins.json["craft"][it.name_withoutPrefix]));
        }
    }
    /// <summary>
    /// Replaces the whole craft node, keyed by name_withoutPrefix to match Load.
    /// </summary>
    public void Save() {
        player.ins.json["craft"] = new SimpleJSON_Ex.JSONClass();
        foreach (var it in elements) {
            player.ins.json["craft"][it.element.name_withoutPrefix] = it.toJson();
        }
    }

    /// <summary>
    /// Lookup by data reference returns null when nothing matches; the name overload uses First and
    /// throws instead.
    /// </summary>
    public player_craft_element Get_element(data_craft_element element) {
        return elements.Where(el => el.element == element).FirstOrDefault();
    }
    public player_craft_element Get_element(string name) {
        return elements.Where(el => el.element.name == name).First();
    }

    /// <summary>
    /// Sums the levels of the player's crafts whose data is in list; entries in list with no player
    /// element add nothing.
    /// </summary>
    public int Get_level_sum(List<data_craft_element> list) {
        var levels = elements.Where(element => {
            return list.Contains(element.element);
        }).Select(element => (int)element.lv);
        return levels.Sum();
    }

    /// <summary>
    /// Works as a toggle. Crafts below their final stage (lv equal to needs.Count) are raised to
    /// it, and if every craft was already there, all of them reset to 0.
    /// </summary>
    public void Godmod_All() {
        if (!godmod.ins.isGodmod) return;
        bool fillMax = true;
        foreach (var c in this.elements) {
            if (c.lv != c.element.needs.Count) {
                fillMax = false;
                c.lv = c.element.needs.Count;
            }
        }

        if (fillMax) {
            foreach (var c in this.elements) {
                c.lv = 0;
            }
        }
    }
}


/// <summary>
/// lv indexes element.needs and names the stage being filled. lv equal to needs.Count means every
/// stage is done, and items holds what has been delivered toward the current stage.
/// </summary>
public class player_craft_element {
    public data_craft_element element;
    public ObscuredInt lv;
    public ItemNumPair_List items;

    /// <summary>
    /// Missing lv or items keys give a stage-0 element with an empty item list.
    /// </summary>
    public player_craft_element(data_craft_element data, SimpleJSON_Ex.JSONNode json) {
        element = data;
        lv = 0;
        if (json["lv"] != null)
            lv = json["lv"].AsInt;

        items = new ItemNumPair_List();
        if (json["items"] != null)
            items = new ItemNumPair_List(json["items"]);
    }

    public SimpleJSON_Ex.JSONNode toJson() {
        SimpleJSON_Ex.JSONNode result = new SimpleJSON_Ex.JSONClass();
        result["lv"].AsInt = lv;
        result["items"] = items.Get_Json();

        return result;
    }

    /// <summary>
    /// True while the current stage wants more of this item than has been delivered; once every
    /// stage is done it is false.
    /// </summary>
    public bool Need_item(data_item_element item) {
        if (element.needs.Count <= lv)
            return false;

        int num_need = element.needs[lv].Get_num(item);
        int num_own = items.Get_num(item);
        return num_need > num_own;
    }

    /// <summary>
    /// Adds one unit whether or not the stage still needs it; only a finished craft rejects the
    /// item.
    /// </summary>
    public void Add_item(data_item_element item) {
        if (element.needs.Count <= lv)
            return;
        items.Add(new ItemNumPair(item, 1));
    }

    /// <summary>
    /// Advances one stage only when every need is met, and clears the delivered items so any
    /// surplus doesn't carry into the next stage.
    /// </summary>
    public void Done() {
        if (element.needs.Count <= lv)
            return;

        if (isFull) {
            lv++;
            items.lists.Clear();
        }
    }

    /// <summary>
    /// Also true once all stages are finished, because the need loop is skipped.
    /// </summary>
    public bool isFull {
        get {
            bool result = true;
            if (lv < element.needs.Count) {
                foreach (var need in element.needs[lv].lists) {
                    if (items.Get_num(need.element) < need.num) {
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }
    }

    public ItemNumPair_List Get_Needs() {
        if (element.needs.Count <= lv)
            return null;

        return element.needs[lv];
    }

    /// <summary>
    /// Returns null with rate 0 once every stage is done. Otherwise rate is the total owned over
    /// the total needed for the stage: needs of 3 and 2 with 1 and 2 owned give 3/5 = 0.6.
    /// </summary>
    public List<ItemNeedOwnPair> Get_NeedOwnPairs(out float rate) {
        rate = 0;
        int num_total = 0;
        int num_own = 0;
        var items_need = Get_Needs();
        if (items_need == null) return null;

        var list = new List<ItemNeedOwnPair>();
        foreach (var item in items_need.lists) {
            var own = items.Get_num(item.element);
            list.Add(new ItemNeedOwnPair(item.element, item.num, own));
            num_total += item.num;
            num_own += own;
        }

        rate = num_own/(float)num_total;

        return list;
    }

    /// <summary>
    /// Rebuilds items from the current stage's need list through its JSON form, which leaves the
    /// stage full.
    /// </summary>
    public void Godmod_Full() {
        if (!godmod.ins.isGodmod) return;

        this.items = new ItemNumPair_List(element.needs[lv].Get_Json());
    }
}

public class DeActivateOnChinaBuild : MonoBehaviour {
    void Awake() {
    }
}
public class DestroyOnTesterMode : MonoBehaviour {

    /// <summary>
    /// Removes this object in Start when the build options enable tester mode.
    /// </summary>
    void Start() {
        if (Main.ins.BuildOptions.TesterMod) {
            MyDebug.Log("Tester Mode Destroying : "+gameObject.name);
            Destroy(gameObject);
        }
    }
}



public class DragThresholdInitializer : MonoBehaviour
{
    private const float inchToCm = 2.54f;
    public float dragThresholdCM = 0.3f;

    void Start()
    {
        // Converts the centimetre setting to pixels through the screen DPI: 0.3 cm at 326 dpi is
        // 0.3 × 326 / 2.54 ≈ 38.5, which truncates to 38.
        UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold = (int) (dragThresholdCM * Screen.dpi / inchToCm);
    }
}

/// <summary>
/// Tracks the player's count and reward rank for each record code defined in data.ins.record.
/// </summary>
public class player_record : MonoBehaviour {
    private void Awake() {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }
    public Dictionary<string, player_record_element> dic { get; protected set; }
    public bool Has_Can_reward {
        get {
            var keys = dic.Keys;
            foreach (var key in keys) {
                if (dic[key].Can_reward) {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Creates an entry for every defined code and passes null when the save has none, so that
    /// entry starts at zero.
    /// </summary>
    public void Load() {
        dic = new Dictionary<string, player_record_element>();
        var keys = data.ins.record.dic.Keys;
        foreach (var key in keys) {
            if (player.ins.json["record"][key] != null) {
                dic.Add(key, new player_record_element(key, player.ins.json["record"][key]));
            }
            else {
                dic.Add(key, new player_record_element(key, null));
            }

        }
    }

    /// <summary>
    /// Writes only num and rank for each code; element is found again from the code on load.
    /// </summary>
    public void Save() {
        SimpleJSON_Ex.JSONNode json = new SimpleJSON_Ex.JSONClass();
        foreach (var it in dic) {
            json[it.Key]["num"].AsInt = it.Value.num;
            json[it.Key]["rank"].AsInt = it.Value.rank;
        }
        player.ins.json["record"] = json;
    }

    /// <summary>
    /// Unknown codes are ignored. The quest task gets the raw num before the stored count is
    /// clamped to [0, reward_need_max]: with a max of 100, adding 10 to 95 stores 100 while the
    /// quest still counts 10.
    /// </summary>
    public void Add_num(string code, int num = 1) {
        if (!dic.ContainsKey(code)) {
            return;
        }

        player.ins.quest.Add_Task(code, num);
        dic[code].num = Mathf.Clamp(dic[code].num + num, 0, dic[code].element.reward_need_max);
    }
    public player_record_element Get_Dic(string code) {
        if (!dic.ContainsKey(code)) {
            return null;
        }

        return dic[code];
    }

    public int Get_num(string code) {
        if (!dic.ContainsKey(code)) {
            MyDebug.print("No record code");
            return 0;
        }
        return dic[code].num;
    }
}
public class player_record_element {
    public ObscuredInt num;

    /// <summary>
    /// A null json leaves num and rank at zero.
    /// </summary>
    public player_record_element(string element_name, SimpleJSON_Ex.JSONNode json) {
        if (!data.ins.record.dic.ContainsKey(element_name)) {
            return;
        }
        this.element = data.ins.record.dic[element_name];
        if (json != null) {
            this.num = json["num"].AsInt;
            this.rank = json["rank"].AsInt;
        }
    }

    public data_record_element element { get; private set; }
    public ObscuredInt rank { get; private set; }

    public bool isZero {
        get {
            return num == 0 && rank == 0;
        }
    }

    /// <summary>
    /// A negative need from reward_need_now means there is no further reward at this rank, so
    /// progress shows as full.
    /// </summary>
    public float Get_reward_progress {
        get {
            int reward_need = element.reward_need_now(rank);
            if (reward_need < 0) {
                return 1;
            }
            else {
                return Mathf.Clamp01(num / (float)reward_need);
            }
        }
    }
    public bool Can_reward {
        get {
            int reward_need = element.reward_need_now(rank);
            if (reward_need < 0) {
                return false;
            }
            else {
                return num >= reward_need;
            }
        }
    }

    /// <summary>
    /// Spends only the current rank's need and keeps the surplus, so num 130 with a need of 100
    /// leaves 30. It then pays reward_now for the old rank and raises rank by one, after which the
    /// next rank's need applies.
    /// </summary>
    public void Add_reward(Vector3 effect_pos) {
        if (!Can_reward) return;
        num -= element.reward_need_now(rank);

        player.ins.currency.Add(element.reward_now(rank), effect_pos, false);
        rank++;
        Refresher.UI.Invoke();

    }

}
