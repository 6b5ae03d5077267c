/*
 * Dimension portal window: shows the record and the amber multiplier, and picks one of three
 * buttons from the portal state. Each button only asks for confirmation through ui.ins.warning,
 * handing it a player.ins.dimension method (open_portal, close_portal or lower_difficulty) to run.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ui_win_parallel : ui_win_base
{

    public Text text_difficulty_now;
    public Text text_difficulty_record;
    public Text text_amberMult;


    public ui_button button_open;
    public ui_button button_close;
    public ui_button button_downgrade;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        // The multiplier is 100 per highest cleared dimension, so 3 cleared shows 300.
        var amberMult = player.ins.dimension.highest_cleared_dimension * 100;
        int ClearDimensionNum = (int)player.ins.dimension.highest_cleared_dimension;

        text_difficulty_record.text = stringFormat.get_language("win_parallel_difficulty_record", ClearDimensionNum);
        text_amberMult.text = stringFormat.get_language("win_parallel_amberMult", amberMult);

        // A closed portal shows the highest selectable difficulty and only Open. An open portal at
        // difficulty 1 shows only Close, and at any higher difficulty only Downgrade, so closing
        // means stepping down to 1 first.
        if (!player.ins.dimension.dimension_door_active)
        {
            text_difficulty_now.text = player.ins.dimension.max_possible_difficulty.ToString();
            button_open.gameObject.SetActive(true);
            button_close.gameObject.SetActive(false);
            button_downgrade.gameObject.SetActive(false);
        }
        else
        {
            text_difficulty_now.text = player.ins.dimension.current_dimension_difficulty.ToString();
            if (player.ins.dimension.current_dimension_difficulty == 1)
            {
                button_open.gameObject.SetActive(false);
                button_close.gameObject.SetActive(true);
                button_downgrade.gameObject.SetActive(false);
            }
            else
            {
                button_open.gameObject.SetActive(false);
                button_close.gameObject.SetActive(false);
                button_downgrade.gameObject.SetActive(true);
            }
        }
    }

    public void OnClick_Open()
    {
        // Ignored while a portal is already open.
        if (player.ins.dimension.dimension_door_active)
        {
            return;
        }

        ui.ins.warning.Add("warning_dimension_open", "continue", "cancel", player.ins.dimension.open_portal);
        Refresher.UI.Invoke();

    }
    public void OnClick_Close()
    {
        // Closes only from an open portal at difficulty 1, the same case in which the Close button
        // is shown.
        if (player.ins.dimension.dimension_door_active)
        {
            if (player.ins.dimension.current_dimension_difficulty == 1)
            {
                ui.ins.warning.Add("warning_dimension_close", "continue", "cancel", player.ins.dimension.close_portal);
                Refresher.UI.Invoke();
            }
        }
        UIWarningC4.C4full();
    }
    public void OnClick_Downgrade()
    {
        if (!player.ins.dimension.dimension_door_active)
        {
            return;
        }
        // Difficulty 1 cannot go lower; the Close button covers that case.
        if (player.ins.dimension.current_dimension_difficulty <= 1)
        {
            return;
        }
        // The target is one step down, clamped to 1..max_possible_difficulty: current 4 gives 3,
        // and if the max is 2 the target becomes 2.
        var downgrade_num = player.ins.dimension.current_dimension_difficulty - 1;
        downgrade_num = Mathf.Clamp(downgrade_num, 1, player.ins.dimension.max_possible_difficulty);
        // Passes the target level to the warning together with lower_difficulty.
        ui.ins.warning.Add("warning_dimension_downgrade", "continue", "cancel", player.ins.dimension.lower_difficulty, downgrade_num);
        Refresher.UI.Invoke();
    }
}
