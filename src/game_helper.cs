/*
 * Counts recurring player troubles and picks a tutorial to suggest once one of the counters
 * crosses its threshold.
 */
using UnityEngine;

public class game_helper : MonoBehaviour
{
    [HideInInspector] public int stat_charge_low;  //  충전 부족
    [HideInInspector] public int stat_hard;        //  물고기 강함
    [HideInInspector] public int stat_autoFail;    //  자동 낚시 실패
    [HideInInspector] public int stat_needMove;    //  자동 이동 필요

    public data_tutorial_element tuto_charge_low;
    public data_tutorial_element tuto_hard;
    public data_tutorial_element tuto_autoFail;
    public data_tutorial_element tuto_needMove;

    public data_tutorial_element tutorial_now
    {
        get
        {
            // Priority order is auto fishing failures (5), strong fish (3), low charge (5), then
            // needed moves (3); the result is null when no counter has reached its threshold.
            if (stat_autoFail >= 5)
            {
                return tuto_autoFail;
            }
            else if (stat_hard >= 3)
            {
                return tuto_hard;
            }
            else if (stat_charge_low >= 5)
            {
                return tuto_charge_low;
            }
            else if (stat_needMove >= 3)
            {
                return tuto_needMove;
            }
            return null;
        }
    }

    public void Show_Tutorial()
    {
        var now = tutorial_now;
        // Only the counter of the chosen tutorial is cleared, so the others keep counting toward
        // their own thresholds.
        if (now == tuto_charge_low)
        {
            stat_charge_low = 0;
        }
        else if (now == tuto_hard)
        {
            stat_hard = 0;
        }
        else if (now == tuto_autoFail)
        {
            stat_autoFail = 0;
        }
        else if (now == tuto_needMove)
        {
            stat_needMove = 0;
        }

        // The tutorial popup is requested by the element's name.
        ui.ins.popup.Add_tutorial(now.name);
        Refresher.UI.Invoke();
    }
}
