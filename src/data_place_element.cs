using UnityEngine;

/// <summary>
/// One map place (Resources/SO/place/place_*): kind, unlock rank, map position, charge cycle and
/// upgrades. Fields, harbors and special places are subclasses.
/// </summary>
[System.Serializable]
public class data_place_element : ScriptableObject
{
    public const string PREFIX = "place_";

    public bool prevent_load;
    /// <summary>
    /// False gives the place a separate record in the parallel dimension.
    /// </summary>
    public bool constant;
    public data_place.Type type;
    public int rank;
    public Vector2 position;
    public Sprite icon;
    public bool chargeable_place;
    /// <summary>
    /// Seconds from a use until the place is charged again.
    /// </summary>
    public float charge_time;
    /// <summary>
    /// A portal between two free-portal places costs no mana.
    /// </summary>
    public bool freePortal;
    public UpgradeManager upgrade_manager;

    public string name_noPrefix { get { return name.Replace(PREFIX, string.Empty); } }

    public virtual double charge_time_now()
    {
        return charge_time;
    }

    public bool isVisible
    {
        get { return rank <= (int)player.ins.character.rank; }
    }

    /// <summary>
    /// Visible and held by the player's place records (prevent_load places have none).
    /// </summary>
    public bool isInteractable
    {
        get { return isVisible && !prevent_load; }
    }

    /// <summary>
    /// The field whose boss raises the current rank.
    /// </summary>
    public bool isCurrentBoss
    {
        get { return type == data_place.Type.field && rank == (int)player.ins.character.rank; }
    }
}
