/*
 * Holds a relic's editor-set data: level cap, rank requirement, cost curve and stat multiplier.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class data_relic_element : ScriptableObject {
    [TextArea(3, 5)] public string info;
    public Sprite icon;
    public ObscuredInt lv_max;
    public ObscuredInt need_rank;
    public ObscuredInt need_base;
    public ObscuredFloat need_mult;
    public ObscuredFloat stat_mult;
    public ItemNumPair needItem;
    /// <summary>
    /// Cost grows geometrically and rounds up: base 10, mult 1.5 and level 2 give ceil(22.5) = 23.
    /// </summary>
    public int Get_needNum(int lv_now) {
        return System.Convert.ToInt32(System.Math.Ceiling((int)need_base * System.Math.Pow((double)(float)need_mult, (double)lv_now)));
    }

    public string name_withoutPrefix {
        get {
            return name.Replace("relic_", string.Empty);
        }
    }
}
