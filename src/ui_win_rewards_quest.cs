/*
 * Quest reward window. Lists the activated quest groups, ordered by group type, with separator
 * lines between type blocks, and expands the selected group's quests under its row. Refresh_UI
 * listens on Refresher.UI while enabled. Open_group toggles the selection and fires Refresher.UI,
 * which redraws everything. Three pools are used: group rows and lines live under
 * pool_group_parent, and quest cells are placed under the selected row. Disabling clears the
 * selection and every pooled object.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_quest : MonoBehaviour
{
    SimplePool<data_quest_group_element> pool_group;
    public GameObject pool_group_prefab;
    public Transform pool_group_parent;



    /// <summary>
    /// 소화 상황 텍스트 표시 부분 ui_win_rewards_quest 아래로
    /// </summary>
    public Text text_status;

    /// <summary>
    /// 선 긋는 부분
    /// </summary>
    SimplePool<int> pool_group_lines;
    public GameObject pool_group_line_prefab;


    //퀘스트 을 퀘스트 그룹 바로 아래에 출연시키기 위해서 아예 ui_win_rewards_quest 하위로 옮김.
    SimplePool<data_quest_element> pool_quest;
    public GameObject pool_quest_prefab;

    public static ui_win_rewards_quest ins;
    void Awake()
    {
        // The pools must exist before initialize(), which calls Destroy_All on each.
        pool_group_lines = new SimplePool<int>(pool_group_line_prefab, pool_group_parent, isActivate: false);
        pool_group = new SimplePool<data_quest_group_element>(pool_group_prefab, pool_group_parent, isActivate: false);
        pool_quest = new SimplePool<data_quest_element>(pool_quest_prefab, transform, isActivate: false);
        // The first instance keeps the static ins, and later instances don't replace it.
        if (ins == null) {
            ins = this;
        }
        initialize();
    }

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        // Before player data is loaded, drawing is left to a later Refresher.UI event.
        if (player.isLoaded) {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
        // Closing resets the selection, so the window reopens with every group collapsed.
        initialize();
    }

    void initialize()
    {
        group_selected = null;
        pool_quest.Destroy_All();
        pool_group.Destroy_All();
        pool_group_lines.Destroy_All();
    }


    void Refresh_UI()
    {
        // The property builds a fresh filtered list on every read, so it is read once here.
        List<data_quest_group_element> group_targets = this.group_targets;
        view_quest_groups_by_types(group_targets);

        // The buff sum is a fraction shown as a percent: 0.15 shows 15.
        text_status.text = stringFormat.get_language("questgroup_status", player.ins.quest_group.Get_Buff_Stat_Sum() * 100f);

        // Quest cells are rebuilt on every refresh while a group is open, and removed when none
        // is.
        if(group_selected != null) {
            refresh_selected_group();
        } else {
            pool_quest.Destroy_All();
        }
    }

    public void Refresh_Target_UI(data_quest_element quest)
    {
        // Get_Element returns null when the group has no row on screen, so only visible rows are
        // redrawn.
        if(quest.parent_group != null && gameObject.activeSelf && pool_group.Get_Element(quest.parent_group) != null) {
            pool_group.Get_Element(quest.parent_group).GetComponent<ui_win_rewards_quest_group>().Refresh_Manual();
        }
    }
    /// <summary>
    /// 24. 1. 30 기준 활성화된 퀘스트 그룹들만 골라냅니다.
    /// </summary>
    List<data_quest_group_element> group_targets 
    { get {
            // Keeps the data list's order, which decides row order within each type.
            List<data_quest_group_element> totalQuestGroup = data.ins.quest.quest_group_list;
            List<data_quest_group_element> target = new List<data_quest_group_element>();

            for(int i = 0; i < totalQuestGroup.Count; i++) {
                if (totalQuestGroup[i].isActivated) {
                    target.Add(totalQuestGroup[i]);
                }
            }
            return target;
        } }
    void refresh_selected_group()
    {
        // Old cells are removed first, so switching groups leaves no quests from the previous one.
        pool_quest.Destroy_All();

        // The selected group's row; its quest_cells_parent puts the quest cells directly beneath
        // it.
        ui_win_rewards_quest_group Q = get_quest_parent(group_selected); // 퀘스트 가 출연당할 위치

        var selected_group_quests = this[group_selected];

        if (Q != null) {
            pool_quest.Use_withList(selected_group_quests, Q.quest_cells_parent);
        }
        else {
            // Without a row, cells go under the pool's default parent, this window's transform.
            pool_quest.Use_withList(selected_group_quests);
        }
    }

    /// <summary>
    /// 해당 그룹에 소속된 퀘스트들을 반환합니다.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("selected_group_quests")]
    List<data_quest_element> this[data_quest_group_element group_selected] 
    { get {
            var quests = new List<data_quest_element>();
            // Quests are matched by reference on parent_group, in quest_list order.
            quests.AddRange(data.ins.quest.quest_list);

            var selected_group_quests = new List<data_quest_element>();

            for(int i = 0; i < quests.Count; i++) {
                if(quests[i].parent_group == group_selected) {
                    selected_group_quests.Add(quests[i]);
                }
            }
            return selected_group_quests;
        } }


    void view_quest_groups_by_types(List<data_quest_group_element> total_quest_groups)
    {
        // i is cast straight to Type, so blocks follow the enum's numeric values 0 to count-1.
        int types = Enum.GetNames(typeof(data_quest_group_element.Type)).Length;
        List<List<data_quest_group_element>> non_empty_quest_group_lists = new List<List<data_quest_group_element>>();
        for(int i = 0; i < types; i++) {
            List<data_quest_group_element> temp_list = groups_of_type((data_quest_group_element.Type)i, total_quest_groups);
            // Empty types are dropped, so they add neither a block nor a separator line.
            if(temp_list.Count > 0) {
                non_empty_quest_group_lists.Add(temp_list);
            }
        }
        Add_Elements(non_empty_quest_group_lists);

    }
    void Add_Elements(List<List<data_quest_group_element>> non_empty_quest_group_lists)
    {
        for(int j = 0; j < non_empty_quest_group_lists.Count; j++) {
            List<data_quest_group_element> group = non_empty_quest_group_lists[j];
            for(int i = 0; i < group.Count; i++) {
                // Rows are keyed by group element, so existing rows are reused rather than
                // duplicated.
                if(pool_group.Get_Element(group[i]) == null) {
                    pool_group.Add_Use(group[i]);
                }
                else {
                    // A row already shown is redrawn, so a tap's new selection shows on it.
                    pool_group.Get_Element(group[i]).GetComponent<ui_win_rewards_quest_group>().Refresh_Manual();
                }
            }
            // Lines stop at one fewer than the number of blocks. With 3 blocks: after block 1, 0 <
            // 2 adds one; after block 2, 1 < 2 adds one; after block 3, 2 < 2 adds none.
            if(pool_group_lines.element_using_count < non_empty_quest_group_lists.Count - 1) {
                pool_group_lines.Add_Use(0);
            }
        }
    }
    List<data_quest_group_element> groups_of_type(data_quest_group_element.Type target_type, List<data_quest_group_element> total_quest_groups)
    {
        List<data_quest_group_element> target_groups = new List<data_quest_group_element>();
        for(int i = 0; i < total_quest_groups.Count; i++) {
            if(target_type == total_quest_groups[i].type) {
                target_groups.Add(total_quest_groups[i]);
            }
        }
        return target_groups;
    }




    public data_quest_group_element group_selected {
        get;
        private set;
    }
    public void Open_group(ui_win_rewards_quest_group group_target)
    {
        // Tapping the open group again, or passing null, collapses the selection.
        if(group_target != null && group_selected != group_target.Data) {
            group_selected = group_target.Data;
        }
        else {
            group_selected = null;
        }
        // The redraw runs through the shared event, so Refresh_UI and every other listener update.
        Refresher.UI.Invoke();
    }

    ui_win_rewards_quest_group get_quest_parent(data_quest_group_element elem)
    {
        ui_win_rewards_quest_group quest_group = pool_group.Get_Element(elem).gameObject.GetComponent<ui_win_rewards_quest_group>();

        return quest_group;
    }
}
