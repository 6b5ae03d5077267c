/*
 * Tracks which hidden items are currently placed on the map, grouped by data_hidden_group, and
 * saves their names together with a persisted random value. On Initiate every group is filled up
 * to its quota. Using an item removes it and refills only its group, and both paths then ask the
 * map to refresh. The distance queries compare each item's position with the ship against the
 * sonar reach or sight radius.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using SimpleJSON_Ex;
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_hidden : MonoBehaviour {

    public List<data_hidden_element> elements { get; private set; }
    /// <summary>
    /// Saved between sessions so the first pick after loading uses the roll that was stored;
    /// Set_elements replaces it after every pick.
    /// </summary>
    public ObscuredFloat rand { get; private set; }

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
        Refresher.Initiate.AddListener(Initiate);

        // Created here so Load and Save can work on the list without a null check.
        elements = new List<data_hidden_element>();
    }
    private void Load()
    {
        elements.Clear();
        // Saved names that no longer resolve to a data element are skipped.
        if (player.ins.json["hidden"]["elements"] != null)
        {
            int max = player.ins.json["hidden"]["elements"].Count;
            for (int i = 0; i < max; i++)
            {
                var el = data.ins.hidden.Get_element(player.ins.json["hidden"]["elements"][i].Value, false);
                if (el != null)
                {
                    elements.Add(el);
                }
            }
        }
        if(player.ins.json["hidden"]["rand"] != null)
        {
            rand = player.ins.json["hidden"]["rand"].AsFloat;
        }
    }
    private void Save()
    {
        if (elements.Count > 0)
        {
            player.ins.json["hidden"]["elements"] = new JSONArray();
            foreach (var el in elements)
            {
                player.ins.json["hidden"]["elements"].Add(el.name_withoutPrefix);
            }
        }
        player.ins.json["hidden"]["rand"].AsFloat = rand;
    }
    private void Initiate()
    {
        Set_elements();
    }
    public void Use_element(data_hidden_element element)
    {
        // Elements that are not placed are ignored, so the group is not refilled and the map is
        // not refreshed.
        if (!elements.Contains(element)) return;
        elements.Remove(element);

        // Refilling brings the group back up to its quota, picking from usable items other than
        // those still placed.
        Set_elements(element.group);
        map.ins.Refresh_Hidden();
    }

    public void Set_elements()
    {
        foreach (var group in data.ins.hidden.groups)
        {
            Set_elements(group);
        }
        map.ins.Refresh_Hidden();
    }
    public void Set_elements(data_hidden_group group)
    {
        var rank = (int)player.ins.character.rank;
        var can_use_elements = group.elements_canUse(rank);
        //현재 상태
        int num = Mathf.FloorToInt(can_use_elements.Count * group.num_mult_inGroup);


        // Quota example: 10 usable elements with num_mult_inGroup 0.3 give floor(3.0) = 3. A quota
        // of 0 leaves the group untouched, and placed items above the quota are never removed
        // here.
        if (num > 0)
        {
            //기존 가능한 것
            var list_en = 
                        elements
                        .Where(el => el.group == group).ToList();

            //기존갯수/필요갯수 비교
            int dif = num - list_en.Count;
            //트레져 추가
            if (dif > 0)
            {
                //등장 가능한 트레져
                can_use_elements = can_use_elements.Except(list_en).ToList();
                //새로 추가
                for (int j = 0; j < dif; j++)
                {
                    // The index is floor(rand * count), kept below count for rand = 1. rand is
                    // rolled again after each pick, which means the first pick uses the value
                    // saved earlier.
                    var el = can_use_elements[Mathf.Min(Mathf.FloorToInt(rand * can_use_elements.Count), can_use_elements.Count-1)];
                    rand = Random.value;
                    elements.Add(el);
                    can_use_elements.Remove(el);
                }
            }
        }

    }

	/// <summary>
	/// Both range queries return a new list of placed elements within a radius of the ship,
	/// inclusive: reach uses sonar_reach and sight uses sonar_distance.
	/// </summary>
	public List<data_hidden_element> Get_elements_inReach()
	{
		float distance = (player.ins.status.sonar_reach);
		return elements
				.Where(el => Vector2.Distance(el.position, player.ins.ship.position) <= distance)
				.ToList();
	}
    public List<data_hidden_element> Get_elements_inSight()
    {
		float distance = (player.ins.status.sonar_distance);
		return elements
                .Where(el => Vector2.Distance(el.position, player.ins.ship.position) <= distance)
                .ToList();
    }

	public float Get_Distance(data_hidden_element element)
	{
		return Vector2.Distance(element.position, player.ins.ship.position);
	}
	/// <summary>
	/// Applies the same inclusive test as Get_elements_inSight to a single element.
	/// </summary>
	public bool Get_isInSight(data_hidden_element element)
    {
		return Get_Distance(element) <= (player.ins.status.sonar_distance);
    }
}
