/*
 * Mastery definition whose levels array holds a price and an optional tutorial per level. lv_max
 * is the array length.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_mastery_element : ScriptableObject {
	public Sprite icon;
	public level[] levels;
	public int order;
	public int need_rank;
	public data_tutorial_element tutorial;
	public bool isSeriesLevel;

	/// <summary>
	/// A level's own tutorial overrides the shared one. An lv_now at or past the array length
	/// returns null.
	/// </summary>
	public data_tutorial_element Get_tutorial(int lv_now)
	{
		if (levels.Length > lv_now) {
			if (levels [lv_now].tutorial != null)
				return levels [lv_now].tutorial;
			else
				return tutorial;
		}
		return null;
	}

	public int lv_max
	{
		get { return levels.Length; }
	}

	[System.Serializable]
	public struct level
	{
		public ObscuredInt price;
		public data_tutorial_element tutorial;
	}
}
