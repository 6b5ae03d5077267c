/*
 * Bundles an upgrade's cost and buff formulas with an optional rank-based level cap. Both
 * properties read the player's current rank, or base_rank when use_base_rank is set, and scan the
 * RankLvPair list. lv_max_now finds the cap reachable now, and next_rank_needed finds the next
 * rank that unlocks more.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UpgradeManager
{
    public UpgradeCostFormular upgrade_cost_formular;
    public BuffStatFormular buff_stat_formular;

    public bool limit_max_level;

    [ConditionalHideAttribute("limit_max_level", true)]
    public bool use_base_rank;

    [ConditionalHideAttribute("limit_max_level", true)]
    public LimitLevelByRankInfoHolder max_level_limits;

    public int lv_max_now
    {
        get
        {
            int rank = !use_base_rank ? player.ins.character.rank : player.ins.character.base_rank;

            // Stays 0 when no pair's rank has been reached.
            int lv_to_return = 0;

            foreach (RankLvPair x in max_level_limits.limit_max_level_by_rank)
            {
                // Takes the largest lv among all pairs already unlocked, so list order does not
                // matter. For pairs (rank 1, lv 10), (rank 3, lv 20), (rank 5, lv 30) at rank 4,
                // the result is 20.
                if (x.rank <= rank && x.lv > lv_to_return)
                {
                    lv_to_return = x.lv;
                }
            }

            return lv_to_return;
        }
    }

    public int next_rank_needed
    {
        get
        {
            int limit_count = max_level_limits.limit_max_level_by_rank.Count;
            if (limit_count > 0)
            {
                for (int i = 0; i < limit_count; i++)
                {
                    int rank = !use_base_rank ? player.ins.character.rank : player.ins.character.base_rank;

                    // Returns the first pair in list order whose rank is above the current one. It
                    // is the nearest such rank only when the list is sorted by rank.
                    if (max_level_limits.limit_max_level_by_rank[i].rank > rank)
                    {
                        return max_level_limits.limit_max_level_by_rank[i].rank;
                    }
                }
            }
            // Returned when the list is empty or every listed rank is already reached.
            return -1;
        }
    }
}

[System.Serializable]
public class LimitLevelByRankInfoHolder
{
    public List<RankLvPair> limit_max_level_by_rank;
}

[System.Serializable]
public class RankLvPair
{
    public RankLvPair()
    {
        lv = 0;
        rank = 0;
    }

    public RankLvPair(int lv, int rank)
    {
        this.lv = lv;
        this.rank = rank;
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt lv;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt rank;
}
