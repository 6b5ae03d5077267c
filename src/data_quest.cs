/*
 * Loads quest and quest-group assets and answers lookups and start-condition queries over them.
 * Set_Dic must run first, because every other member reads quest_dic or quest_group_list. Quests
 * are keyed by asset name. Groups are kept as a list sorted by type, then order. The three list
 * queries filter quests by init type and by init_condition.checkCondition(), then sort them by
 * Quest_Enum_Order.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class data_quest
{
    public enum Type
    {
        main,
        sub,
        encount,
        journal
    }

    public List<data_quest_group_element> quest_group_list { get; protected set; }
    public Dictionary<string, data_quest_element> quest_dic { get; protected set; }

    public IEnumerable<data_quest_element> quest_list { get { return quest_dic.Values; } }

    public void Set_Dic()
    {
        // The two tables are independent, so either may be built first.
        Set_Quest_Dic();
        Set_Quest_Group_List();
    }

    private void Set_Quest_Dic()
    {
        UnityEngine.Object[] objs = Resources.LoadAll("SO/quest", typeof(data_quest_element));
        quest_dic = new Dictionary<string, data_quest_element>();

        data_quest_element obj;
        foreach (UnityEngine.Object _obj in objs)
        {
            obj = (data_quest_element)_obj;
            // For duplicate names, only the first loaded quest is kept.
            if (!quest_dic.ContainsKey(obj.name))
            {
                quest_dic.Add(obj.name, obj);
            }
        }
    }


    private void Set_Quest_Group_List()
    {
        quest_group_list = Resources.LoadAll("SO/quest_group", typeof(data_quest_group_element)).Cast<data_quest_group_element>().ToList();

        // Sorts by the group type first, then by order within that type.
        quest_group_list = quest_group_list.OrderBy(quest_group => quest_group.type)
                        .ThenBy(quest_group => quest_group.order).ToList();
    }

    // 퀘 name을 통째로 주던가 , name_noprefix를 주고 변경하던가
    public data_quest_element Get_Quest_Element(string name, bool withprefix = true)
    {
        // A bare name gets "quest_" prepended. Unknown names return null.
        if (!withprefix)
        {
            name = "quest_" + name;
        }

        if (!quest_dic.ContainsKey(name))
        {
            return null;
        }

        return quest_dic[name];
    }

    public data_quest_group_element Get_Quest_Group_Element(string name, bool withprefix)
    {
        if (!withprefix)
        {
            // A bare name gets "questgroup_" prepended. The sorted list is searched linearly, so
            // the first match in type/order order wins, and no match gives null.
            name = "questgroup_" + name;
        }


        foreach (data_quest_group_element quest_group in quest_group_list)
        {
            if (quest_group.name.Equals(name))
            {
                return quest_group;
            } 
        }

        return null;
    }

    public List<data_quest_element> Get_Next_Quest_list(data_quest_element quest_done)
    {
        // Keeps quests started by a previous quest whose condition currently holds. The descending
        // sort puts encount before sub, main and journal.
        List<data_quest_element> quest_found_list = quest_list
                .Where(quest => quest.init_condition.init_type == QuestInitCondition.QuestInitType.Prev_Quest && quest.init_condition.checkCondition())
                .OrderByDescending(quest => Quest_Enum_Order(quest.info_type))
                .ToList();

        return quest_found_list;
    }

    public List<data_quest_element> Get_Place_Quest_List(data_place_element place)
    {
        // Same as above, but for quests started by arriving at a place.
        List<data_quest_element> quest_found_list = quest_list
                .Where(quest => quest.init_condition.init_type == QuestInitCondition.QuestInitType.Arrive_Place && quest.init_condition.checkCondition())
                .OrderByDescending(quest => Quest_Enum_Order(quest.info_type))
                .ToList();

        return quest_found_list;
    }

    public List<data_quest_element> Get_Current_Rank_Quest_List()
    {
        // Same as above, but for quests started by reaching a rank.
        List<data_quest_element> quest_found_list = quest_list
                .Where(quest => quest.init_condition.init_type == QuestInitCondition.QuestInitType.Achieve_Rank && quest.init_condition.checkCondition())
                .OrderByDescending(quest => Quest_Enum_Order(quest.info_type))
                .ToList();

        return quest_found_list;
    }

    public List<data_quest_element> Get_Uncleared_Quest_List()
    {
        // Returns exactly the rank-started list.
        return Get_Current_Rank_Quest_List();
    }

    #region 기타
    /// <summary>
    /// Gives the sort keys used above: encount 3, sub 2, main 1, journal 0. Any other value gets
    /// -1, which sorts last. OrderByDescending is stable, so quests with the same key keep the
    /// dictionary's enumeration order.
    /// </summary>
    private static int Quest_Enum_Order(data_quest.Type type)
    {
        switch (type)
        {
            case data_quest.Type.main:
                return 1;
            case data_quest.Type.sub:
                return 2;
            case data_quest.Type.encount:
                return 3;
            case data_quest.Type.journal:
                return 0;
            default:
                return -1;
        }
    }


    #endregion
}
