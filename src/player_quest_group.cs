/*
 * Player's quest group progress. The doing and done lists are loaded and saved as name arrays
 * through Refresher events. Refresh_Quest_List adds groups to them from each group's derived
 * status. Finish_Quest_Group moves a Completed group to done and mails its reward.
 * Get_Buff_Stat_Sum totals reward_status_mult over groups whose status is Done.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_quest_group : MonoBehaviour {
	
	public List<data_quest_group_element> doing { get; private set;}
	public List<data_quest_group_element> done { get; private set;}
	public data_quest_group_element initial_quest_group;

	/// <summary>
	/// The lists stay null until a Load event runs, so the methods that use them need a load first.
	/// </summary>
	void Awake () {
		Refresher.Save.AddListener (Save);
		Refresher.Load.AddListener (Load);
	}
	void Load()
	{
		doing = JSONArray_to_quest_group_list (player.ins.json["quest_group"]["doing"]);
		done = JSONArray_to_quest_group_list (player.ins.json["quest_group"]["done"]);
	}
	void Save()
	{
		player.ins.json["quest_group"]["doing"] = quest_group_list_to_JSONArray (doing);
		player.ins.json["quest_group"]["done"] = quest_group_list_to_JSONArray (done);
	}
	SimpleJSON_Ex.JSONNode quest_group_list_to_JSONArray(List<data_quest_group_element> questGroupList)
	{
		var JA = new SimpleJSON_Ex.JSONArray();
		foreach (var questGroup in questGroupList)
			JA.Add (questGroup.name_withoutPrefix);
		return JA;
	}
	List<data_quest_group_element> JSONArray_to_quest_group_list(SimpleJSON_Ex.JSONNode quest_group_array_node)
	{
		var quest_group_list = new List<data_quest_group_element> ();
		int num = quest_group_array_node.Count;
		for (int i = 0; i < num; ++i) {
			var quest = data.ins.quest.Get_Quest_Group_Element (quest_group_array_node [i].Value, false);
			// Names that no longer resolve to a group are dropped from the loaded list.
			if(quest!=null)
				quest_group_list.Add (quest); 
		}
		return quest_group_list;
	}

	public void Refresh_Quest_List()
	{
		var quest_group_list = data.ins.quest.quest_group_list;
		for(int i=0; i<quest_group_list.Count; ++i)
		{
			var quest_group = quest_group_list[i];

			// Groups with no doing or done child are skipped before their status is read.
			if (quest_group.isActivated) {
				switch (quest_group.currentStatus) {
					case data_quest_group_element.Status.Doing:
					case data_quest_group_element.Status.Completed:
					{
						// Here continue moves on to the next group. The method only adds entries
						// and never removes a group from either list.
						if(doing.Contains(quest_group))
							continue;
						doing.Add(quest_group);
						break;
					}
					case data_quest_group_element.Status.Done:
					{
						if(done.Contains(quest_group))
							continue;
						done.Add(quest_group);
						break;
					}
					default: continue;
				}
			}	
		}
	}
	/// <summary>
	/// Reads every group's currentStatus rather than the done list. For example, two Done groups
	/// with 0.1 and 0.05 give 0.15.
	/// </summary>
	public float Get_Buff_Stat_Sum()
	{
		float ret = 0;
		foreach(var quest_group in data.ins.quest.quest_group_list)
		{
			if (quest_group.currentStatus == data_quest_group_element.Status.Done)
				ret += (float)quest_group.reward_status_mult;
		}
			
		return ret;
	}

	public void tryInitialize()
	{
		Refresh_Quest_List ();
	}

	public void Finish_Quest_Group(data_quest_group_element quest_group_to_finish, Vector3 pos_effect)
	{
		// Anything but Completed is ignored, so no reward is sent for it.
		if (quest_group_to_finish.currentStatus != data_quest_group_element.Status.Completed)
			return;
		doing.Remove (quest_group_to_finish);
		done.Add (quest_group_to_finish);
		player.ins.currency.Add_Mail(quest_group_to_finish.quest_group_reward, pos_effect, false, "mail_added");
	}
	public bool Has_completedGroup()
	{
		// True when at least one group in doing is currently Completed.
		var data = doing.Where (groups => groups.currentStatus == data_quest_group_element.Status.Completed).FirstOrDefault ();
		if (data != null)
			return true;
		return false;
	}
}
