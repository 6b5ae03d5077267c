using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The farm: parts are built through their farm crafts (craft_&lt;part&gt;), each built level adding
/// the part's stat; gold ripens over reward_time_max and is collected by hand. Saved under "farm".
/// </summary>
public class player_farm : MonoBehaviour
{
    /// <summary>
    /// Seconds of game time until the gold is ripe.
    /// </summary>
    public const double REWARD_TIME = 3600;
    /// <summary>
    /// Gold can be taken once this share of the time has passed.
    /// </summary>
    public const double REWARD_RATE_MIN = 0.1;
    /// <summary>
    /// A full reward is worth this many catches at the character's level.
    /// </summary>
    public const int REWARD_FISH = 20;

    ObscuredDouble reward_last;

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        reward_last = player.ins.json["farm"]["reward_last"].AsDouble;
    }

    public void Save()
    {
        player.ins.json["farm"]["reward_last"].AsDouble = reward_last;
    }

    int Get_lv(data_farm_element element)
    {
        var craft = data.ins.craft.elements.FirstOrDefault(c => c is data_craft_element_farm && (c as data_craft_element_farm).farm_element == element);
        return craft != null ? (int)player.ins.craft.Get_element(craft).lv : 0;
    }

    /// <summary>
    /// The first farm craft not yet finished, the one the farm place works on; null when all are.
    /// </summary>
    public data_craft_element craft
    {
        get
        {
            return data.ins.craft.elements.FirstOrDefault(c => c is data_craft_element_farm
                && player.ins.craft.Get_element(c).lv < c.needs.Count);
        }
    }

    public float Get_status_sum(data_farm.Type type)
    {
        return data.ins.farm.elements.Where(e => e.type == type).Sum(e => e.stat * Get_lv(e));
    }

    /// <summary>
    /// The last built part of the type is shown; before any, "farm_&lt;type&gt;".
    /// </summary>
    public string Get_selected_name(data_farm.Type type)
    {
        var built = data.ins.farm.elements.LastOrDefault(e => e.type == type && Get_lv(e) > 0);
        return built != null ? built.name : data_farm.PREFIX + type.ToString();
    }
    public GameObject Get_selected_prefab(data_farm.Type type)
    {
        return Resources.Load<GameObject>("farm/" + Get_selected_name(type));
    }

    public double reward_time_max
    {
        get { return REWARD_TIME; }
    }
    public double reward_time_need
    {
        get { return System.Math.Max(0, REWARD_TIME - (player.ins.time.passed - reward_last)); }
    }
    public bool reward_isFull
    {
        get { return reward_time_need <= 0; }
    }
    public bool reward_canGet
    {
        get { return player.ins.time.passed - reward_last >= REWARD_TIME * REWARD_RATE_MIN; }
    }

    /// <summary>
    /// Gold in proportion to the time ripened, up to full; the clock starts over.
    /// </summary>
    public void Get_reward(Vector3 effect_pos)
    {
        if (!reward_canGet) return;
        double rate = System.Math.Min(1, (player.ins.time.passed - reward_last) / REWARD_TIME);
        double gold = data.ins.setting.Get_gold(player.ins.character.lv) * REWARD_FISH * rate * player.ins.status.gold_mult;
        player.ins.currency.gold.Add(gold, effect_pos, true);
        reward_last = player.ins.time.passed;
    }
}
