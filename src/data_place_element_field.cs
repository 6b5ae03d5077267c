/*
 * Field place with boss data: rare and boss fish come from the fish dictionary under keys built
 * from the place name, and an optional ranked list yields the highest other boss the player now
 * qualifies for. That pick reads player rank and done quests, so it is computed on each access.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class data_place_element_field : data_place_element
{
    public ObscuredBool boss_once;

    public List<FishRankPair> another_fish_list;


    public bool multiple_boss
    {
        get
        {
            return (another_fish_list != null && another_fish_list.Count > 0);
        }
    }

    public data_fish_element fish_rare
    {
        get
        {
            string rare_key = string.Format( "fish_rare_{0}", name_noPrefix );
            // Falls back to the boss fish when this place has no "fish_rare_" entry.
            if ( data.ins.fish.dic.ContainsKey( rare_key ) )
                return data.ins.fish.dic[rare_key];
            else
                return fish_boss;
        }
    }
    public data_fish_element fish_boss
    {
        get
        {
            return data.ins.fish.dic[string.Format( "fish_boss_{0}", name_noPrefix)];
        }
    }

    public data_fish_element another_avaliable_boss
    {
        get
        {
            if ( multiple_boss )
            {
                // Sorts the serialized list itself by ascending rank on each call, so the loop
                // below walks from the highest rank down.
                another_fish_list.Sort( delegate ( FishRankPair a, FishRankPair b ) {
                    if ( a.rank < b.rank ) return -1;
                    else if ( a.rank == b.rank ) return 0;
                    else return 1;
                } );
                for ( int i = another_fish_list.Count - 1; i >= 0; i-- )
                {
                    // Entries whose required quest is not done are skipped.
                    if ( another_fish_list[i].need_quest != null && !player.ins.quest.done.Contains( another_fish_list[i].need_quest ) )
                        continue;

                    // Same-rank entries match only the exact player rank, others any rank at or
                    // below it; player rank 3 with entries at 1, 3 and 5 skips 5 and returns the
                    // rank 3 fish.
                    if ( another_fish_list[i].appear_only_same_rank )
                    {
                        if ( (int)player.ins.character.rank != another_fish_list[i].rank )
                            continue;
                        else
                            return another_fish_list[i].fish;
                    }
                    else
                    {
                        if ( (int)player.ins.character.rank >= another_fish_list[i].rank )
                            return another_fish_list[i].fish;
                    }
                }
                // Null when no entry qualifies.
                return null;
            }
            return null;
        }
    }

    [System.Serializable]
    public class FishRankPair
    {
        public data_fish_element fish;
        public int rank;
        public bool appear_only_same_rank;
        public data_quest_element need_quest;
    }
}
