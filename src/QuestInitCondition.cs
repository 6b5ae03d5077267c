/*
 * Describes how a quest can start. Manual never starts on its own, and every other type hands the
 * decision to the attached condition checker. init_quest and init_place pull the first Clear_Quest
 * or Arrive_Place target out of that checker, and return null when init_type doesn't match or no
 * such condition exists.
 */
using UnityEngine;
using System;

[Serializable]
public class QuestInitCondition {
	public enum QuestInitType
	{
		Manual, 
		Achieve_Rank,
		Arrive_Place,
		Prev_Quest,
		Random_Encount,
		Server_Event,
	}
	public QuestInitType init_type = QuestInitType.Manual;
	public data_quest_element init_quest { get
		{
			if (init_type != QuestInitType.Prev_Quest)
				return null;
			// Once the type matches, this needs condition_checker and its list to be non-null, or
			// the loop throws NullReferenceException.
			foreach(var condition in condition_checker.conditions)
			{
				if (condition.type == DimensionalConditionChecker.Condition.Condition_Type.Clear_Quest)
					return condition.target_quest;
			}
			return null;
		}}
	public data_place_element init_place { get
		{
			if (init_type != QuestInitType.Arrive_Place)
				return null;
			foreach(var condition in condition_checker.conditions)
			{
				if (condition.type == DimensionalConditionChecker.Condition.Condition_Type.Arrive_Place)
					return condition.target_place;
			}
			return null;
		}}
	/// <summary>
	/// Ties the checker's inspector display to the listed init_type values, with the flag set to
	/// true. Server_Event is not listed, yet checkCondition still evaluates the checker for it.
	/// </summary>
	[ConditionalEnumShow("init_type", true, QuestInitType.Achieve_Rank, QuestInitType.Arrive_Place, QuestInitType.Prev_Quest, QuestInitType.Random_Encount)]
	public DimensionalConditionChecker condition_checker;
	
	/// <summary>
	/// Manual always returns false, whatever the conditions say.
	/// </summary>
	public bool checkCondition()
	{
		if (init_type == QuestInitType.Manual)
			return false;
		return condition_checker.check_condition ();
	}
}
