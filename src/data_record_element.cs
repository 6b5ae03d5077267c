/*
 * Record reward ladder: explicit entries by rank first, then a repeated term entry that can be
 * capped by reward_term_rank_max.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_record_element : ScriptableObject {
	[System.Serializable]
	public struct NeedRewardPair
	{
		public ObscuredInt need;
		public CurNumPair reward;
	}
	public NeedRewardPair[] reward;
	public NeedRewardPair reward_term;
	public ObscuredInt reward_term_rank_max;

	/// <summary>
	/// Negative ranks clamp to 0. Example: 3 explicit entries and a cap of 2 give explicit needs
	/// for ranks 0 to 2, the term need for ranks 3 and 4, and -1 from rank 5. A cap of 0 repeats
	/// the term forever.
	/// </summary>
	public int reward_need_now(int rank)
	{
		if (rank < 0)
			rank = 0;
		if (reward.Length > rank)
			return (int)reward [rank].need;
		if ((int)reward_term_rank_max > 0 && (int)reward_term_rank_max + reward.Length <= rank)
			return -1;
		return (int)reward_term.need;
	}
	public int reward_need_max
	{
		get { return (int)reward_term.need*2 - 1; }
	}
	/// <summary>
	/// Same branching as reward_need_now, but past the cap it returns null instead of -1.
	/// </summary>
	public CurNumPair reward_now(int rank)
	{
		if (rank < 0)
			rank = 0;
		if (reward.Length > rank)
			return reward [rank].reward;
		if ((int)reward_term_rank_max > 0 && (int)reward_term_rank_max + reward.Length <= rank)
			return null;
		return reward_term.reward;
	}
}
