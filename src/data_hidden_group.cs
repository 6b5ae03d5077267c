/*
 * ScriptableObject grouping hidden elements. Membership is not stored here; it is found on each
 * call by scanning the global hidden element list for entries whose group is this asset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class data_hidden_group : ScriptableObject {
	public string name_withoutPrefix
	{get{ return name.Replace("hidden_group_", string.Empty);}}

	public ObscuredFloat num_mult_inGroup;

	// it can return not_inited result. so, DO NOT CACHE. it's dynamic.
	public List<data_hidden_element> elements
	{
		get{
			return data.ins.hidden.elements.Where (el => (el.group == this)).ToList ();
		}
	}
	public List<data_hidden_element> elements_canUse(int rank)
	{
		// Keeps members whose rank is at most the given rank. For example, rank 3 keeps ranks 0 to
		// 3 and drops 4.
		return data.ins.hidden.elements.Where (el => el.group == this && !((int)el.rank > rank)).ToList ();
	}
}
