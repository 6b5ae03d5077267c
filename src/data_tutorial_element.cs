/*
 * Tutorial asset with rank, event and dimension conditions; its prefab is loaded from Resources by
 * asset name, and two properties test the player's current state against those conditions.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_tutorial_element : ScriptableObject
{
    public int need_rank;
    public bool activate_on_rank_reached;
    [ConditionalHide("activate_on_rank_reached", true)]
    public int popup_rank;
    public int order;
    public int group;
    public data_events_element need_event;
    public Dimension_Type target_popup_dimension = Dimension_Type.Base;

    public GameObject prefab
    {
        get
        {
            return Resources.Load( string.Format("Prefab/tutorial/{0}",name), typeof( GameObject ) ) as GameObject;
        }
    }

    public bool popup_in_right_dimension
    {
        get
        {
            // Both always passes; Base and Parallel check the current dimension through
            // is_base_dimension(false); any other value gives false.
            switch ( target_popup_dimension )
            {
                case Dimension_Type.Both:
                    return true;
                case Dimension_Type.Base:
                    if ( player.ins.dimension.is_base_dimension( false ) )
                        return true;
                    break;
                case Dimension_Type.Parallel:
                    if ( !player.ins.dimension.is_base_dimension( false ) )
                        return true;
                    break;
            }
            return false;
        }
    }

    public bool menu_visible
    {
        get
        {
            // Uses base_rank, not rank, and passes when no event is needed or the event is in
            // addon's events list.
            return (int)player.ins.character.base_rank >= need_rank && (need_event == null || (addon.ins.www.events).Contains(need_event));
        }
    }
}
