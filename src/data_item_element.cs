/*
 * Asset for an item, holding its icon, a stackable flag and a list of currency rewards whose
 * amounts can be summed.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
[System.Serializable]
public class data_item_element : ScriptableObject {
    public const string PREFIX = "item_";
    public string name_noPrefix {  get { return (this.name.Replace(PREFIX, string.Empty)); } }

    public Sprite icon;

    public List<CurNumPair> reward;

    public ObscuredBool stackable;

    /// <summary>
    /// Adds each pair's num, so rewards of 5 and 10 give 15, and an empty list gives 0.
    /// </summary>
    public double Get_Reward_NumSum {
        get {
            if (reward.Count == 0) return 0;

            double temp = 0;
            foreach (CurNumPair pair in reward) {
                temp += pair.num;
            }
            return temp;
        }
    }

}
