/*
 * Holds one quest's configuration as a ScriptableObject: its alert condition, group, info type,
 * NPC and the task to finish. It also holds reward settings: place, dimension, items, skins and
 * cutscene. Read-only properties combine this data with the player's quest progress in
 * player.ins.quest. They report where the player should go next and which stage the quest is at.
 * The doing dictionary maps an active quest to its progress count, and done holds finished quests.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// 모든 퀘스트에 기본적으로 존재할 정보.
/// </summary>
[Serializable]
public class data_quest_element : ScriptableObject
{
    [LabelText("퀘스트 알람 유형")]
    public QuestInitCondition init_condition;

    public data_quest_group_element parent_group;
    [PropertyOrder(10), LabelText("정보 유형")]
    public data_quest.Type info_type;
    public data_npc_element info_npc;
    
    /// <summary>
    /// 퀘스트 완료에 필재한 임무를 정리합니다.
    /// </summary>

    public data_quest_element_task task;

    /// <summary>
    /// 이 퀘스트 완료시 바로 재생합니다.
    /// </summary>
    public data_tutorial_element tutorial_after_quest_done;
    public override string ToString()
    {
        return name;
    }

    /// <summary>
    /// 보상으로 소환되는 장소를 설정합니다.
    /// </summary>
    [BoxGroup("reward"), LabelText("the place to be summoned when reward")]
    public data_place_element reward_place;

    /// <summary>
    /// 퀘스트 보상으로 받을 "차원"입니다. 
    /// </summary>
    [BoxGroup("reward"), PropertySpace(0,30)]
    public Dimension_Type reward_dimension;

    /// <summary>
    /// 퀘스트 보상으로 받을 평행차원의 난이도입니다.
    /// </summary>
    [BoxGroup("reward"), PropertySpace(0, 0), ConditionalEnumShow("reward_dimension", true, new object[] { Dimension_Type.Parallel })]
    public int reward_dimension_difficulty;

    /// <summary>
    /// 기본 수동 보상 목록입니다.
    /// </summary>
    [BoxGroup("reward")]
    public List<CurNumPair> reward;

    /// <summary>
    /// 퀘스트 보상으로 받을 스킨 목록입니다.
    /// </summary>
    [BoxGroup("reward")]
    public List<data_skin_element> reward_skin;

    /// <summary>
    /// Uses the anti-cheat library's ObscuredBool so the flag is kept obscured in memory.
    /// </summary>
    public ObscuredBool reward_disabled;

    /// <summary>
    /// 퀘스트 완료시 재생되는 컷신 id 목록입니다.
    /// </summary>
    public data_cutscene_element reward_cutscene;

    /// <summary>
    /// Asks the player's dimension state whether it matches this quest's reward dimension and
    /// difficulty.
    /// </summary>
    public bool player_in_target_dimension
    {
        get
        {
            return player.ins.dimension.is_in_target_dimension(reward_dimension, reward_dimension_difficulty);
        }
    }

    /// <summary>
    /// Returns null when the quest is not active. While progress is below task.num it points at the
    /// task place, and after that at the reward place. With task.num 5, progress 4 gives task.place
    /// and progress 5 gives reward_place.
    /// </summary>
    public data_place_element target_now
    {
        get
        {
            if (!player.ins.quest.doing.ContainsKey(this))
            {
                return null;
            }

            if (player.ins.quest.doing[this] < task.num)
            {
                return task.place;
            }
            else
            {
                return reward_place;
            }
        }
    }
    public string name_withoutPrefix
    {
        get
        {
            // Replace removes every occurrence of quest_, not only a leading one.
            return name.Replace("quest_", string.Empty);
        }
    }

    public enum Status { Hidden, Doing, Completed, Done }
    /// <summary>
    /// Membership in done always yields Done, even if the quest is still in doing. An active quest
    /// reports Completed once Get_Can_Reward allows the reward and Doing before that. A quest in
    /// neither collection is Hidden.
    /// </summary>
    public Status currentStatus
    {
        get
        {
            bool isDoing = player.ins.quest.doing.ContainsKey(this);
            bool isDone = player.ins.quest.done.Contains(this);
            if (!isDoing)
            {
                if (!isDone)
                {
                    return Status.Hidden;

                }
                else
                {
                    return Status.Done;
                }
            }
            else
            {

                if (!isDone)
                {
                    if (player.ins.quest.Get_Can_Reward(this))
                    {
                        return Status.Completed;
                    }
                    else
                    {
                        return Status.Doing;
                    }
                }
                else
                {
                    return Status.Done;
                }
            }

        }
    }
}
