/*
 * NPC asset that loads its icons from Resources paths built from its asset name and finds its
 * dialogue keys in the language table. Keys shaped name_rank_index are collected once into a
 * private cache. The indexer then filters that cache by rank and sorts the result.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

[System.Serializable]
public class data_npc_element : ScriptableObject {
	[NonSerialized]
	private List<string> _dialogue_id_list;

	public Sprite icon_small
	{ 
		get { return Resources.Load(icon_small_load_path, typeof(Sprite)) as Sprite;}
    }

	public Sprite icon_big
	{ 
		get { return Resources.Load(icon_big_load_path, typeof(Sprite)) as Sprite;}
	}

	public string icon_small_load_path { get{ return "Icon/npc/small/"+name; } }
	public string icon_big_load_path { get{ return "Icon/npc/big/"+name; } }

	/// <summary>
	/// Returns keys whose rank is at most minRank, sorted as strings, so "npc_10_0" comes before
	/// "npc_2_0".
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("dialogues_by_rank")]
	public List<string> this[int minRank]
	{
		get{
			return (dialogue_id_list.Where (x => parse_rank(x, name) <= minRank).OrderBy (dialog => dialog).ToList ());
		}
	}

	// ex) character_keelung_0_0, character_keelung_1_0, character_keelung_2_0
	// ex) character_keelung_2_0, rank:2, 
	private List<string> dialogue_id_list
	{
		get{
			// An empty result counts as unbuilt, so an NPC with no dialogue keys rescans the whole
			// table on every access.
			if (_dialogue_id_list == null || _dialogue_id_list.Count == 0) {
				_dialogue_id_list = new List<string> ();
				foreach(var key in stringFormat.lang_json.Keys)
				{
					if(validity_check(key, this.name))
						_dialogue_id_list.Add (key);
				}
			}
			return _dialogue_id_list;
		}
	}

	static bool validity_check(string key, string data_npc_elem_name)
    {
        string[] strs = parse_rank_and_index(key, data_npc_elem_name);
        if (strs == null) return false;
        int rank;
        // Only the rank part must parse as an integer; the index part is not checked. For example,
        // "npc_2_0" passes for npc and "npc_x_0" is rejected.
        return Int32.TryParse(strs[0], out rank);
	}

	static string[] parse_rank_and_index(string key, string data_npc_elem_name)
	{
		if (key.StartsWith(data_npc_elem_name+"_"))	
		{
			// Replace removes every occurrence of the prefix, not only the leading one. The split
			// must then give at least two parts, for example "2_0" gives ["2", "0"].
			string tempStr = key.Replace (data_npc_elem_name + "_", string.Empty);
			string[] tempStrArr = tempStr.Split('_');
			if(tempStrArr != null && tempStrArr.Length >= 2)
			{
				return tempStrArr;
			}
			else return null;
		}
		else return null;
	}

	static int parse_rank(string key, string data_npc_elem_name)
    {
        string[] parsed_string = parse_rank_and_index(key, data_npc_elem_name);
        if (parsed_string == null) return -1;
        // Keys in the cached list already passed validity_check, so this parse succeeds for them.
        // Keys that don't match the prefix give -1.
        return Int32.Parse(parsed_string[0]);
    }
}
