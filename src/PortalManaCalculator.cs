using UnityEngine;
using System;


public class PortalManaCalculator
{
    public static int Get_Portal_needMana(data_place_element to)
    {
        return Get_Portal_needMana(player.ins.ship.place_now, to);
    }

    public static int Get_Portal_needMana(data_place_element from, data_place_element to)
    {
        double temp = 0;
        // 현재 위치에서 마나 소모 없이 출발할 수 있다면, 마나 0
        if (from == to) {
            temp = 0;
        }
        else if (from != null && from.freePortal && to.freePortal) {
            temp = 0;
        }
        else {
            // Distance is measured from the from place; at sea (no from place) from the ship's live position.
            temp = Vector2.Distance(from != null ? from.position : player.ins.ship.position, to.position) * data.ins.setting.portal_need_mana_rate;
        }
        // Each mastery_portal level cuts the cost by 2%. Level 10 gives 80%, and level 50 or
        // higher clamps the cost to 0.
        temp *= (1 - 0.02f * (int)player.ins.mastery.dic["mastery_portal"]);
        if (temp < 0) temp = 0;
        else if (temp > player.ins.currency.mana.element.max) {
            temp = player.ins.currency.mana.element.max;
        }
        // The cost is capped at the mana maximum, then rounded up, so 12.1 becomes 13.
        return (int)Math.Ceiling(temp);
    }
    public static int Get_Portal_needMana(Vector2 to)
    {
        return Get_Portal_needMana(player.ins.ship.position, to);
    }
    public static int Get_Portal_needMana(Vector2 from, Vector2 to)
    {
        double temp = 0;
        temp = Vector2.Distance(from, to) * data.ins.setting.portal_need_mana_rate;
        temp *= (1 - 0.02f * (int)player.ins.mastery.dic["mastery_portal"]);
        if (temp < 0) temp = 0;
        else if (temp > player.ins.currency.mana.element.max) {
            temp = player.ins.currency.mana.element.max;
        }
        return (int)Math.Ceiling(temp);
    }

    /// <summary>
    /// 일반 차원 <-> 샤인 던전 차원 이동에 필요한 마나입니다. 일반적으로는 벼르고 있던 보스 사냥을 시작할 때 이용하는 용도이므로, 0을 반환하게 됩니다.
    /// </summary>
    public static int Get_Portal_needMana_For_Dimension_Switch()
    {
        return 0;
    }
}
