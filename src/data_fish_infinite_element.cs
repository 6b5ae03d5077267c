/*
 * Adds level-threshold rewards to a fish entry. check_reward compares the level already rewarded,
 * read from the player's fish dictionary for this fish, with the live lv_now of the infinite mode.
 * It grants every reward whose threshold lies above the first and at or below the second.
 * reward_level_info is a list of thresholds built lazily on first read.
 */
using SimpleJSON_Ex;
using UnityEngine;
using System.Collections.Generic;

public class data_fish_infinite_element : data_fish_element {
	[SerializeField]
	public List<LvRewardPair> reward_list;
	[System.Serializable]
	public class LvRewardPair {
		public int target_level = 0;
		public data_skin_element reward = null;
		public List<CurNumPair> reward_currency = null;
	}
	private List<int> _reward_level_info = null;
	public List<int> reward_level_info
	{
		get
		{
			// Built only once, so later changes to reward_list are not reflected.
			if(_reward_level_info == null)
			{
				_reward_level_info = new List<int> ();
				init_reward_level_info ();
			}
			return _reward_level_info;
		}
	}
	private void init_reward_level_info()
	{
		_reward_level_info.Clear ();
		for(int i=0; i<reward_list.Count; ++i)
			_reward_level_info.Add (reward_list[i].target_level);

	}
	public void check_reward()
	{
		// Example: rewarded level 10, lv_now 25 and thresholds 5, 15, 20 and 30 grant only the 15
		// and 20 rewards.
		int level_rewarded = (int)player.ins.fish.dic[this];
		for(int i=0; i<reward_list.Count; ++i)
		{
			int reward_level = reward_list [i].target_level; 
			if(level_rewarded < reward_level && game.ins.fish_infinite.lv_now >= reward_level)
				player_receive_reward (reward_list [i]);
		}
	}
	private void player_receive_reward(LvRewardPair reward_info)
	{
		receive_reward_item (reward_info.reward);
		receive_reward_currency (reward_info.reward_currency);
	}
	/// <summary>
	/// Each reward pair can carry a skin, currency or both, and null or empty parts are skipped.
	/// </summary>
	private void receive_reward_item(data_skin_element reward)
	{
		if (reward == null)
			return;
		player.ins.skin.Add (reward);
	}
	private void receive_reward_currency(List<CurNumPair> reward_currency)
	{
		if (reward_currency != null && reward_currency.Count > 0)
			player.ins.currency.Adds (reward_currency);
	}
	/// <summary>
	/// Sorts ascending by target_level. Equal levels compare as 0, and List.Sort doesn't keep their
	/// original order.
	/// </summary>
	public void editor_sort_reward_info()
	{
		reward_list.Sort ((LvRewardPair a, LvRewardPair b) => {
			if(a.target_level <= b.target_level)
				return a.target_level == b.target_level ? 0 : -1;
			return 1;
		});
	}
}
