using UnityEngine;

/// <summary>
/// One fish (Resources/SO/fish): its kind, fight time, pool rank and catch rewards. Fields look
/// their rare and boss fish up as fish_rare_&lt;place&gt; and fish_boss_&lt;place&gt;.
/// </summary>
[System.Serializable]
public class data_fish_element : ScriptableObject
{
    public bool prevent_load;
    public data_fish.Type type;
    /// <summary>
    /// Lowest character rank at which a normal fish joins the pool.
    /// </summary>
    public int rank_min;
    /// <summary>
    /// Fight length in seconds; also multiplies the fish's life.
    /// </summary>
    public float time;
    public Dimension_Type reside_dimension = Dimension_Type.Both;
    /// <summary>
    /// The fight ends when the ship leaves this place; null means anywhere.
    /// </summary>
    public data_place_element need_place;
    public data_item_element reward_item;
    public Sprite icon;
    public Sprite icon_big;
    /// <summary>
    /// Fight music; null plays bgm_fish_fight_&lt;type&gt;.
    /// </summary>
    public string bgm;
    public data_cutscene_element cutscene;
    public string gpgs_acheivement;
    public string gc_acheivement;

    public bool resides_in_right_dimension
    {
        get { return player.ins.dimension.is_in_target_dimension(reside_dimension); }
    }
}
