/*
 * Holds the player's inventory as a list of entries, each an item with a stack count, read from
 * and written to player.ins.json["inven"] on the Refresher Load and Save events. Slot count and
 * stack limit come from mastery values. Add either merges into an entry that still has room or
 * opens a new slot. Sell acts on the ship's current place, in this order: special alchemy place,
 * harbor, workshop with a craft, farm, anywhere else. Sell_All sells every unlocked entry, but
 * only at a harbor.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using UnityEngine;
using UnityEngine.Events;

public class player_inven : MonoBehaviour {

	/// <summary>
	/// Slots before mastery; for example, a mastery_inven of 4 gives size_max 10.
	/// </summary>
	const int SIZE_BASE = 6;
	public bool autolock;

    void Awake() {
        // item_list stays null until the first Load event fires, so the list members fail before
        // then.
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public List<player_inven_element> item_list { get; protected set; }

    public int size_max {
        get {
            return SIZE_BASE + (int)player.ins.mastery.dic["mastery_inven"];
        }
    }

    public bool isFull {
        get {
            // Counts entries, not units, so a stacked entry takes one slot however large its
            // stack.
            return item_list.Count >= size_max;
        }
    }

    public int stack_max {
        get {
            return (int)player.ins.mastery.dic["mastery_inven_stack"];
        }
    }

    public void Load() {
        item_list = new List<player_inven_element>();
        // If the item array is missing the list stays empty; if the autolock key is missing,
        // autolock defaults to true.
        if (player.ins.json["inven"]["item"] != null) {
            for (int i = 0, len = player.ins.json["inven"]["item"].Count; i < len; i++) {
                item_list.Add(new player_inven_element(player.ins.json["inven"]["item"][i]));
            }
        }

        autolock = true;
        if(player.ins.json["inven"]["autolock"]!=null){
            autolock = player.ins.json["inven"]["autolock"].AsBool;
        }
    }

    public void Save() {
        // Rebuilt from item_list on each save, so entries removed since Load drop out of the JSON;
        // in SimpleJSON, index -1 appends.
        JSONNode arr = new JSONArray();
        for (int i = 0, len = item_list.Count; i < len; i++) {
            arr[-1] = item_list[i].json;
        }
        player.ins.json["inven"]["item"] = arr;
        player.ins.json["inven"]["autolock"].AsBool = autolock;
    }

    /// <summary>
    /// When the bag is full and nothing can merge, only an alert is shown: nothing is added and no
    /// effect plays.
    /// </summary>
    public void Add(data_item_element item_add, Vector3? effect_pos, bool isWorldPos = true) {

        if (!item_add.stackable) {
            if (isFull) {
                ui.ins.alert.alert("alert_max_item");
            } else {
                // Here stackable is false, so the lock flag is always false; autolock applies only
                // to stackable items.
                item_list.Add(new player_inven_element(item_add, item_add.stackable && autolock));
                if (effect_pos.HasValue) {
                    ui.Effect(item_add, effect_pos.Value, isWorldPos);
                }
            }
        } else {
            // A stackable item first goes onto the first entry of the same item whose stack is
            // below stack_max; a new slot is opened only when none has room.
            var item_stack = Get_first_Stackable(item_add);
            if (item_stack == null) {
                if (isFull) {
                    ui.ins.alert.alert("alert_max_item");
                } else {
                    item_list.Add(new player_inven_element(item_add, item_add.stackable && autolock));
                    if (effect_pos.HasValue) {
                        ui.Effect(item_add, effect_pos.Value, isWorldPos);
                    }
                }
            } else {
                // Merging opens no slot, so it works even when isFull is true.
                item_stack.stack++;
                if (effect_pos.HasValue) {
                    ui.Effect(item_add, effect_pos.Value, isWorldPos);
                }
            }
        }

    }

    public void Sell(player_inven_element item, Vector3? effect_pos, bool isWorldPos) {

        if (item == null) {
            return;
        }

        // Order of checks matters: a place matching several branches is handled by the first, so
        // the alchemy place wins over harbor, and harbor wins over workshop.
        data_place_element place_now = player.ins.ship.place_now;

        if (place_now != null && place_now == player.ins.place.special_002.place) {
            // 연금술 게임에서 아이템을 파는 경우
            player_place_element place = player.ins.place.Get_dic("place_special_002");
            if (place.charge_isReady) {
                // For example, a reward sum of 150 and a rate of 0.3 give 45; Math.Round rounds
                // halves to even by default.
                double mastery_num = System.Math.Round(item.element.Get_Reward_NumSum * data.ins.setting.place_special_002_rate);
                // The sale is wrapped in an action handed to the warning with mastery_num, so
                // nothing changes here until that action runs.
                System.Action execute_contine = () => {
                    player.ins.currency.mastery.Add(mastery_num, effect_pos, isWorldPos);
                    this.Consume(item);
                    place.Set_Rand_int(0, 21);
                    place.Use_charge();
                    player.ins.record.Add_num("record_place_special_002", 1);
                    Refresher.UI.Invoke();
                    return;
                };
                ui.ins.warning.Add("warning_place_special_002", "continue", "cancel", execute_contine, mastery_num);
            } else {
                ui.ins.alert.alert("alert_no_charge");
            }
        } else if (place_now != null && place_now.type == data_place.Type.harbor) {
            // 플레이스(항구)에서 아이템을 파는 경우
            if (item.locked) {
                ui.ins.alert.alert("alert_inven_islocked");
                return;
            } else {
                // Pays one unit's reward and consumes one unit, so a stacked entry stays with one
                // less.
                player.ins.currency.Adds(item.element.reward, effect_pos, isWorldPos);
                this.Consume(item);
                
                player.ins.record.Add_num("record_item_sold", 1);
                Refresher.UI.Invoke();
            }
        } else if (place_now != null && player.ins.place.Get_dic(place_now).craft != null) {
            // 공방(제작)에서 아이템을 파는 경우 - 해당 제작이 이 아이템을 필요로 한다면 재료로 넣는다
            var craft = player.ins.craft.Get_element(player.ins.place.Get_dic(place_now).craft);
            // Only items the craft lists as needed are accepted, and one unit goes in as material.
            if (craft.Need_item(item.element)) {
                this.Consume(item);
                craft.Add_item(item.element);
                // The last item needed finishes the level; a farm part so built shows at once.
                craft.Done();
                sound.ins.Play_Sfx("sfx_pop_pos");
                Refresher.UI.Invoke();
                Refresher.Skin.Invoke();
            } else {
                ui.ins.alert.alert("alert_item_notNeed");
            }
        } else if (place_now != null && place_now.type == data_place.Type.farm) {
            // 농장에서는 아이템을 팔지 못한다
            if (addon.ins.setting.tip > 0) {
                ui.ins.alert.alert("alert_item_needCraft");
            }
        } else {
            // 그 외의 경우에는 항구에서만 아이템을 팔 수 있다고 알림
            List<string> lst = new List<string>();
            foreach (var curNumPair in item.element.reward) {
                // Each reward pair becomes "quad num", joined with two spaces, for the alert.
                lst.Add(string.Format("{0} {1}", curNumPair.currency.quad, curNumPair.num));
            }
            ui.ins.alert.alert("alert_need_harbor_price", string.Join("  ", lst.ToArray()));
        }
    }

    public void Sell_All_Button_Clicked(Vector3? effect_pos, bool isWorldPos) {
        // The interstitial is shown only after a successful bulk sale.
        if (this.Sell_All(effect_pos, isWorldPos)) addon.ins.admob_interstitial.ShowInterstitial();;
    }

    public void Sell_All_Autosell(Vector3? effect_pos, bool isWorldPos) {
        // Autosell runs the same sale and alerts but never shows an ad.
        this.Sell_All(effect_pos, isWorldPos);
    }

    private bool Sell_All(Vector3? effect_pos, bool isWorldPos) {
        // Locked entries are never sold in bulk.
        var lst = item_list.Where(i => i.locked == false).ToList();
        if (lst.Count <= 0) {
            ui.ins.alert.alert("alert_no_item");
            return false;
        } else {
            // 판매 가능 여부 체크(항구에서만 가능)
            int cnt = lst.Count;
            int quant = 0;
            List<CurNumPair> rewards = new List<CurNumPair>();
            for (int i = 0; i < cnt; i++) {
                // Rewards and counts cover whole entries including stacks; they are summed before
                // the harbor check because the alert needs them too.
                rewards.AddRange(lst[i].Get_Reward_sum());
                quant += lst[i].Get_num();
            }
            if (player.ins.ship.isHarbor) {
                player.ins.currency.Adds(rewards, effect_pos, isWorldPos);
                // Removes the sold entries whole instead of unit by unit through Consume.
                item_list = item_list.Except(lst).ToList();
                player.ins.record.Add_num("record_item_sold", quant);
                Refresher.UI.Invoke();
                return true;
            } else {
                // Merges amounts per currency; for example, entries paying 10 and 15 of one
                // currency show as a single "quad 25".
                Dictionary<data_currency_element, double> dic = new Dictionary<data_currency_element, double>();
                foreach (var r in rewards) {
                    if (!dic.ContainsKey(r.currency)) {
                        dic.Add(r.currency, r.num);
                    } else {
                        dic[r.currency] += r.num;
                    }
                }
                List<string> lst_string = new List<string>();
                foreach (var kv in dic) {
                    lst_string.Add(string.Format("{0} {1}", kv.Key.quad, kv.Value));
                }
                ui.ins.alert.alert("alert_need_harbor_sum", string.Join("  ", lst_string.ToArray()));
                return false;
            }
        }
    }

    /// <summary>
    /// One unit per call: a stack above zero drops by one, and an entry at stack 0 is removed.
    /// </summary>
    public void Consume(player_inven_element item) {
        if (item.stack > 0) {
            item.stack--;
        } else {
            item_list.Remove(item);
        }
    }

    public void Consume(ItemNumPair itemNumPair) {
        // All or nothing: if fewer units are held than asked, nothing is consumed.
        if (!this.Can_Consume(itemNumPair)) return;
        for (int i = 0; i < itemNumPair.num; i++) {
            this.Consume(itemNumPair.element);
        }
    }

    public void Consume(data_item_element item) {
        // Units come from the most recently added matching entry, so earlier entries keep their
        // stacks.
        this.Consume(this.Get_Last(item));
    }

    public bool Can_Consume(ItemNumPair itemNumPair) {
        // Sums units over every matching entry, not just one stack.
        return this.Get_num(itemNumPair.element) >= itemNumPair.num;
    }

    public bool Can_SellAnyItems() {
        var lst = item_list.Where(i => i.locked == false).ToList();
        return lst.Count > 0;
    }

	public List<data_item_element> item_list_itemOnly {
		get {
			return item_list.Select (item => item.element).ToList ();
		}
	}

    public player_inven_element Get_Last(data_item_element item) {
        return item_list.Where(i => i.element == item).LastOrDefault();
    }

    public player_inven_element Get_first_Stackable(data_item_element item) {
        if (!item.stackable)
            return null;
        else
            return item_list.Where(i => i.element == item && i.stack < stack_max).FirstOrDefault();
    }

    public int Get_num(data_item_element item) {
        // Each entry's count comes from its own Get_num, and they are added up.
        var num = item_list.Where(i => i.element == item).Select(i => i.Get_num()).ToList();
        return num.Sum();
    }

    public void Godmod_ItemRand() {
        if (!godmod.ins.isGodmod) return;
        // Calls Add size_max times; once the bag is full only stackable picks that can merge still
        // land, and each call plays an effect at Vector3.zero.
        for (int i = 0, len = this.size_max; i < len; i++) {
            this.Add(data.ins.item.list[Random.Range(0, data.ins.item.list.Count)], Vector3.zero, true);
        }
        Refresher.UI.Invoke();
    }

    public void Godmod_RemoveAll() {
        if (!godmod.ins.isGodmod) return;
        item_list.Clear();
        Refresher.UI.Invoke();
    }

}
