using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Which dimension the player is in and the parallel door: opened at a difficulty (1 to 8), it lets
/// the player pass between base and parallel; a difficulty counts as cleared once the parallel rank
/// reaches the base rank.
/// </summary>
public class player_dimension : MonoBehaviour
{
    public const int DIFFICULTY_MAX = 8;
    public const float FISH_HP_MULT_PER_DIFFICULTY = 1f;

    /// <summary>
    /// Fake_Base: in the parallel dimension, but fishing at a place both dimensions share, so the
    /// catch counts as base.
    /// </summary>
    public enum Dimension_State
    {
        Base,
        Fake_Base,
        Parallel,
    }

    ObscuredBool in_parallel;
    ObscuredBool in_fake;
    public ObscuredBool dimension_door_active { get; private set; }
    public ObscuredInt current_dimension_difficulty { get; private set; }
    public ObscuredInt highest_cleared_dimension { get; private set; }

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        var json = player.ins.json["dimension"];
        in_parallel = json["parallel"].AsBool;
        in_fake = false;
        dimension_door_active = json["door_active"].AsBool;
        current_dimension_difficulty = json["difficulty"] != null ? json["difficulty"].AsInt : 1;
        highest_cleared_dimension = json["highest_cleared"].AsInt;
    }

    public void Save()
    {
        player.ins.json["dimension"]["parallel"].AsBool = in_parallel;
        player.ins.json["dimension"]["door_active"].AsBool = dimension_door_active;
        player.ins.json["dimension"]["difficulty"].AsInt = current_dimension_difficulty;
        player.ins.json["dimension"]["highest_cleared"].AsInt = highest_cleared_dimension;
    }

    public Dimension_State dimension_state
    {
        get
        {
            if (!in_parallel) return Dimension_State.Base;
            return in_fake ? Dimension_State.Fake_Base : Dimension_State.Parallel;
        }
    }

    /// <summary>
    /// A Fake_Base counts as base only for a caller deceived by it.
    /// </summary>
    public bool is_base_dimension(bool deceived_by_fake_base = false)
    {
        switch (dimension_state)
        {
            case Dimension_State.Base:
                return true;
            case Dimension_State.Fake_Base:
                return deceived_by_fake_base;
            default:
                return false;
        }
    }

    /// <summary>
    /// Parallel with difficulty 0 means any difficulty.
    /// </summary>
    public bool is_in_target_dimension(Dimension_Type target, int difficulty = 0)
    {
        switch (target)
        {
            case Dimension_Type.Base:
                return is_base_dimension();
            case Dimension_Type.Parallel:
                return !is_base_dimension() && (difficulty == 0 || difficulty == current_dimension_difficulty);
            default:
                return true;
        }
    }

    public Dimension_Type solid_current_dimension
    {
        get { return in_parallel ? Dimension_Type.Parallel : Dimension_Type.Base; }
    }
    public Dimension_Type solid_other_dimension
    {
        get { return in_parallel ? Dimension_Type.Base : Dimension_Type.Parallel; }
    }

    public bool portal_unlocked
    {
        get { return data.ins.place.dic["place_special_portal"].isInteractable; }
    }

    /// <summary>
    /// The difficulty a newly opened door starts at: one past the highest cleared.
    /// </summary>
    public int max_possible_difficulty
    {
        get { return Mathf.Clamp((int)highest_cleared_dimension + 1, 1, DIFFICULTY_MAX); }
    }

    public double get_fish_hp_mult(int lv)
    {
        if (is_base_dimension(true)) return 1;
        return 1 + FISH_HP_MULT_PER_DIFFICULTY * (int)current_dimension_difficulty;
    }
    public double get_dimension_currency_mult(int lv)
    {
        return (int)current_dimension_difficulty;
    }

    /// <summary>
    /// Opens the door at the highest possible difficulty; the parallel run starts over.
    /// </summary>
    public void open_portal()
    {
        if (dimension_door_active) return;
        dimension_door_active = true;
        current_dimension_difficulty = max_possible_difficulty;
        player.ins.character.Reset_Parallel();
        player.ins.pet.reset_parallel_pet();
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Passes through the open door to the other dimension.
    /// </summary>
    public void enter_portal()
    {
        if (!dimension_door_active && !in_parallel) return;
        in_parallel = !in_parallel;
        in_fake = false;
        if (in_parallel)
            ui.ins.popup.Add_parallel(current_dimension_difficulty);
        Refresher.UI.Invoke();
        Refresher.Skin.Invoke();
    }

    /// <summary>
    /// Only at difficulty 1; the player is sent back to base.
    /// </summary>
    public void close_portal()
    {
        if (!dimension_door_active || current_dimension_difficulty != 1) return;
        dimension_door_active = false;
        if (in_parallel) enter_portal();
        Refresher.UI.Invoke();
    }

    public void lower_difficulty()
    {
        if (current_dimension_difficulty <= 1) return;
        current_dimension_difficulty = current_dimension_difficulty - 1;
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Called after a rank up: in parallel, reaching the base rank clears this difficulty.
    /// </summary>
    public void Check_Clear()
    {
        if (!in_parallel) return;
        if (player.ins.character.parallel_rank >= player.ins.character.base_rank
            && current_dimension_difficulty > highest_cleared_dimension)
        {
            highest_cleared_dimension = current_dimension_difficulty;
        }
    }

    public void onEnterFakeDimension()
    {
        var place = game.ins.fish.now_place;
        in_fake = in_parallel && place != null && place.constant;
    }
    public void onExitFakeDimension()
    {
        in_fake = false;
    }
}
