using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The ship on the map: sails toward a chosen place (place) and is at place_now once there; at sea
/// place_now is null. A portal moves it at once for mana.
/// </summary>
public class player_ship : MonoBehaviour
{
    /// <summary>
    /// Map units per game second.
    /// </summary>
    public const float SPEED = 100f;
    static readonly Vector2 START_POS = Vector2.zero;

    public Vector2 position { get; private set; }
    public data_place_element place { get; private set; }
    public data_place_element place_now { get; private set; }
    public ObscuredBool moving { get; private set; }

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
        // Arrival, departure and load all refresh the UI, after the whole save has loaded.
        Refresher.UI.AddListener(Show_Place);
    }

    /// <summary>
    /// Each place's own object stands under map, named after its place, and shows only while the ship is there.
    /// </summary>
    void Show_Place()
    {
        foreach (Transform t in map.ins.transform)
            if (data.ins.place.dic.ContainsKey(t.name)) t.gameObject.SetActive(isPlace(data.ins.place.dic[t.name]));
    }

    public void Load()
    {
        var json = player.ins.json["ship"];
        position = json["x"] != null ? new Vector2(json["x"].AsFloat, json["y"].AsFloat) : START_POS;
        place = Find(json["place"].Value);
        place_now = Find(json["place_now"].Value);
        // A save taken under way resumes the trip.
        moving = place != null && place != place_now;
    }
    data_place_element Find(string name)
    {
        if (string.IsNullOrEmpty(name) || !data.ins.place.dic.ContainsKey(name)) return null;
        return data.ins.place.dic[name];
    }

    public void Save()
    {
        player.ins.json["ship"]["x"].AsFloat = position.x;
        player.ins.json["ship"]["y"].AsFloat = position.y;
        player.ins.json["ship"]["place"] = place != null ? place.name : "";
        player.ins.json["ship"]["place_now"] = place_now != null ? place_now.name : "";
    }

    void Update()
    {
        if (!player.isLoaded || !moving) return;
        Vector2 target = place.position;
        float step = SPEED * Time.deltaTime;
        float distance = Vector2.Distance(position, target);
        if (distance <= step)
        {
            Arrive(place);
            return;
        }
        position = new Vector2(position.x + (target.x - position.x) * step / distance,
                               position.y + (target.y - position.y) * step / distance);
    }
    void Arrive(data_place_element p)
    {
        position = p.position;
        place = p;
        place_now = p;
        moving = false;
        // At a harbor one auto-sell charge sells the bag.
        if (isHarbor && player.ins.inven.Can_SellAnyItems() && player.ins.currency.autosell.Can_Use(1))
        {
            player.ins.currency.autosell.Use(1);
            player.ins.inven.Sell_All_Autosell(null, false);
        }
        Refresher.UI.Invoke();
    }

    public bool isHarbor
    {
        get { return place_now != null && place_now.type == data_place.Type.harbor; }
    }
    public bool isPlace(data_place_element p)
    {
        return p != null && place_now == p;
    }
    public bool isStartPos
    {
        get { return !moving && place_now == null && Vector2.Distance(position, START_POS) < 0.01f; }
    }
    /// <summary>
    /// Places where no line is cast (game refuses to cast there too).
    /// </summary>
    public bool isUnFishable
    {
        get
        {
            if (place_now == null) return false;
            var t = place_now.type;
            return t == data_place.Type.harbor || t == data_place.Type.special || t == data_place.Type.monument || t == data_place.Type.farm;
        }
    }
    /// <summary>
    /// Worth staying: a field with the rank boss or a ready charge, or the legend place.
    /// </summary>
    public bool isUseful
    {
        get
        {
            if (place_now == null) return false;
            if (place_now.type == data_place.Type.legend) return player.ins.place.place_legend == place_now;
            if (place_now.type != data_place.Type.field) return true;
            return place_now.rank == player.ins.character.rank || player.ins.place.Get_dic(place_now).charge_isReady;
        }
    }

    /// <summary>
    /// Sets sail; isAuto is true when automove picked the place.
    /// </summary>
    public void Set_Place(data_place_element p, bool isAuto)
    {
        if (p == null || isPlace(p)) return;
        place = p;
        place_now = null;
        moving = true;
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Takes a portal when it costs no mana, else sails.
    /// </summary>
    public void SmartMove(data_place_element p)
    {
        if (PortalManaCalculator.Get_Portal_needMana(p) <= 0)
            Portal(p);
        else
            Set_Place(p, false);
    }

    public void Portal(data_place_element p)
    {
        if (p == null || isPlace(p)) return;
        if (!player.ins.currency.Try_Use(new CurNumPair(data.ins.currecny.mana, PortalManaCalculator.Get_Portal_needMana(p)))) return;
        sound.ins.Play_Sfx("sfx_fx_skill");
        Arrive(p);
    }

    /// <summary>
    /// Switches between base and parallel; going to parallel needs the open door.
    /// </summary>
    public void Portal(Dimension_Type d)
    {
        if (d == Dimension_Type.Parallel && !player.ins.dimension.dimension_door_active)
        {
            ui.ins.alert.alert("alert_dimension_closed", true);
            return;
        }
        if (!player.ins.currency.Try_Use(new CurNumPair(data.ins.currecny.mana, PortalManaCalculator.Get_Portal_needMana_For_Dimension_Switch()))) return;
        player.ins.dimension.enter_portal();
    }

    /// <summary>
    /// Leaves the place where the ship is, staying where it floats.
    /// </summary>
    public void UnSet_Place()
    {
        place = null;
        place_now = null;
        moving = false;
        Refresher.UI.Invoke();
    }
}
