/*
 * Quest group asset whose status is derived from the player's quest state. Child quests are found
 * once by scanning the global quest list for this parent, then cached sorted by info_type
 * descending. isActivated and currentStatus test whether any child is doing or done. currentStatus
 * also checks the player's finished-group list and the count of completed children.
 */
using UnityEngine;
using System;

using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class data_quest_group_element : ScriptableObject {

	public enum Status
	{
		Hidden,     // not activated.
		Doing,      // there's (at least) 1 or above active quests.
		Completed,    // there's no active quest, but not done. cleared all the quests.
		Done,       // there's no active quest, done.
	}
	public enum Type
	{
		Main,

		Story,
		Parallel,
		Journal,
		
		Contents_Unlock,
	}
	public Type type;
	public int order;
	public CurNumPair quest_group_reward;
	public ObscuredFloat reward_status_mult;
	/// <summary>
	/// Not serialized, so the cache starts empty after each load and is filled on first read. It is
	/// not rebuilt if the global quest list changes later.
	/// </summary>
	[NonSerialized]
	private List<data_quest_element> _child_quest_elements;

	public bool isActivated
	{
		get{
			for(int i=0; i<child_quest_elements.Count; ++i)
			{
				if(player.ins.quest.doing.ContainsKey(child_quest_elements[i] ) || player.ins.quest.done.Contains(child_quest_elements[i]))
					return true; }
			return false;
		}
	}
	public List<data_quest_element> child_quest_elements
	{
		get { 
			if(_child_quest_elements == null)
			{
				_child_quest_elements = data.ins.quest.quest_list.Where(quest => (quest.parent_group == this)).OrderByDescending(quest => quest.info_type).ToList();
			}
			return _child_quest_elements;
		}
	}
	public int total_child_quest_count
	{
		get{ return child_quest_elements.Count; }
	}
	public int completed_child_quest_count
	{
		get{ 
			int ret = 0;
			foreach (var quest_elem in child_quest_elements) {
				if(player.ins.quest.Is_Completed_Quest(quest_elem))
					ret += 1;
			}
			return ret; 
		}
	}
	public string name_withoutPrefix
	{get{ return name.Replace("questgroup_", string.Empty);}}

	public Status currentStatus
	{
		get{ 
			bool onQuest = false;
			bool isDone = false;

			// The assignment sits inside the test. When the group is already finished, the child
			// scan is skipped and onQuest stays false, which leads to Done.
			if(!(isDone = player.ins.quest_group.done.Contains(this)))
			{
				for(int i=0; i<child_quest_elements.Count; ++i)
				{
					if(player.ins.quest.doing.ContainsKey(child_quest_elements[i] ) || player.ins.quest.done.Contains(child_quest_elements[i]))
					{
						onQuest = true;
						break;
					}
				}
			}

			// Outcomes: no active child and not finished gives Hidden, and finished gives Done.
			// Otherwise all children completed gives Completed, and anything less gives Doing. For
			// example, 3 of 3 completed and not finished gives Completed. A group with no children
			// is Hidden unless finished.
			if(!onQuest)
			{
				if(!isDone)
					return Status.Hidden;
				else
					return Status.Done;
			}
			else
			{
				if(!isDone) {
					if(completed_child_quest_count >= total_child_quest_count)
						return Status.Completed;
					else
						return Status.Doing;
				}
				else
					return Status.Done;
			}
		}
	}
}
