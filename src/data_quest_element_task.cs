/*
 * One quest task: a target asset, a required count, a place, and the dimension where the task
 * counts. Get_Language picks a text key by the target's concrete type and formats progress, now
 * against num. player_in_target_dimension asks the player's dimension state whether the task
 * currently applies.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_quest_element_task
{
	public ScriptableObject so;
	public ObscuredInt num;
	public data_place_element place;
	public Dimension_Type task_active_dimension;
	/// <summary>
	/// Ties the difficulty field's inspector display to a Parallel dimension type, with the flag
	/// set to true.
	/// </summary>
	[ConditionalEnumShow("task_active_dimension", true, Dimension_Type.Parallel)]
	public int task_active_dimension_difficulty;

	public bool isExist
	{
		get { return so != null; }
	}
	public string Get_Language(int now)
	{
		// Type tests run in this order and the first match wins. A null so or an unlisted type
		// falls through to the bare now value, for example "3".
		if (so is data_fish_element) {
			data_fish_element fish = (data_fish_element)so;
			// The key includes the fish's type name, so each fish type needs its own task_fish_
			// text.
			return stringFormat.get_language ("task_fish_"+fish.type.ToString(), now, num, stringFormat.get_language (fish.name));
		}else
		if (so is data_currency_element) {
			data_currency_element cur = (data_currency_element)so;
			return stringFormat.get_language ("task_cur", now, num, stringFormat.get_language (cur.name), cur.quad);
		}else
		if (so is data_skin_element) {
			data_skin_element skin = (data_skin_element)so;
			// Skin and place texts take only the target's name and no progress numbers.
			return stringFormat.get_language ("task_skin_set", stringFormat.get_language (skin.name));
		}else
		if (so is data_place_element) {
			data_place_element place = (data_place_element)so;
			return stringFormat.get_language ("task_place", stringFormat.get_language (place.name));
		}else
		if (so is data_record_element) {
			data_record_element record = (data_record_element)so;
			return stringFormat.get_language ("task_record", now, num, stringFormat.get_language (record.name));
		}else
		if (so is data_skill_element) {
			data_skill_element sk = (data_skill_element)so;
			return stringFormat.get_language ("task_skill", now, num, stringFormat.get_language (sk.name));
		}
		return now.ToString ();
	}

	public bool player_in_target_dimension
    {
        get
        {
            return player.ins.dimension.is_in_target_dimension(task_active_dimension, task_active_dimension_difficulty);
        }
    }
}
