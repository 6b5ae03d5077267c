/*
 * Describes one skin stat type with its multiplier, unlock rank and optional quest requirement.
 * multSum scales the player's rank sum for that type by mult, and the text form shows the value as
 * a percentage.
 */
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class player_skin_stat
{
    public data_skin.Type type;

    public ObscuredFloat mult;
    public ObscuredInt rank;
    public data_quest_element quest;

    public player_skin_stat(data_skin.Type type, float mult)
    {
        this.type = type;
        this.mult = mult;
    }

    public bool canUse()
    {
        // Usable when the required rank is at most the base rank and the quest is either unset or
        // already done.
        return
            rank <= player.ins.character.base_rank
            && ((quest == null || player.ins.quest.done.Contains(quest)))
            ;
    }

    public float multSum
    {
        get
        {
            return player.ins.skin.Get_RankSum(type) * mult;
        }
    }

    public string multSum_toString()
    {
        // The value is multiplied by 100 for display, so 0.25 is shown as 25.
        return stringFormat.get_language("info_stat_skin_"+type.ToString(), player.ins.skin.Get_Stat(type).multSum * 100);
    }
}
