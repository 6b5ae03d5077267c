/*
 * ScriptableObject holding one skill's costs, duration and multipliers in obscured anti-cheat
 * types.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

[ Serializable ]
public class data_skill_element : ScriptableObject {
    public Sprite icon;
    public ObscuredInt need_mana;
    public ObscuredInt need_rank;
    public ObscuredInt time;
    public ObscuredFloat mult;
    public data_mastery_element mastery;

    public ObscuredFloat boost_mult_base;
    public ObscuredFloat boost_mult;
    /// <summary>
    /// Removes every occurrence of skill_, so skill_haste becomes haste.
    /// </summary>
    public string name_withoutPrefix { get { return name.Replace( "skill_", string.Empty); } }
}
