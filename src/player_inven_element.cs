/*
 * One inventory entry: an item definition, a lock flag and a stack count. The stack counts copies
 * beyond the first, so Get_num is 1 + stack. Entries load from and save to JSON under the short
 * keys "e", "l" and "s", with the item saved by name_noPrefix and looked up by that name on load.
 * Get_Reward_sum scales each item reward by the total copy count.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using System.Collections.Generic;
using UnityEngine;



public class player_inven_element
{
    public player_inven_element(JSONNode json)
    {
        element = data.ins.item.Get_element(json["e"].Value, false);
        locked = json["l"].AsBool;
        stack = json["s"].AsInt;
    }
    public player_inven_element(data_item_element item)
    {
        element = item;
        locked = false;
        stack = 0;
    }
    public player_inven_element(data_item_element item, bool locked)
    {
        element = item;
        this.locked = locked;
        stack = 0;
    }
    public player_inven_element(data_item_element item, bool locked, int stack)
    {
        element = item;
        this.locked = locked;
        this.stack = stack;
    }

    public bool locked;
    public data_item_element element;
    public ObscuredInt stack;

    /// <summary>
    /// Toggles the lock rather than only setting it.
    /// </summary>
    public void Set_Locked()
    {
        locked = !locked;
    }

    public JSONNode json { get
        {
            JSONNode temp = new JSONClass();
            temp["e"] = element.name_noPrefix;
            temp["l"].AsBool = locked;
            temp["s"].AsInt = stack;

            return temp;
        }
    }

    public List<CurNumPair> Get_Reward_sum()
    {
        List<CurNumPair> temp = new List<CurNumPair>();
        foreach(var x in element.reward)
        {
            // Example: a reward of 10 with stack 2 gives 10 × 3 = 30. The cast to double happens
            // before multiplying.
            CurNumPair x2 = new CurNumPair(x.currency, (double)x.num * (stack + 1));
            temp.Add(x2);
        }
        return temp;
    }

    /// <summary>
    /// These match the literal keys used in the constructor and in json, so the two must be kept
    /// equal by hand.
    /// </summary>
    public const string KEY_ELEMENT = "e";
    public const string KEY_LOCKED = "l";
    public const string KEY_STACK = "s";

    public int Get_num()
    {
        return 1 + stack;
    }
}
