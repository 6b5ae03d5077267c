/*
 * Configures and starts automatic movement: the mastery_move level unlocks the target toggles, and
 * Start passes the toggle states to game.ins.automove.Play and then closes the window. A side
 * panel buys autosell charges with potions. Refresh_UI listens to the shared Refresher.UI event
 * only while the window is enabled, and a purchase invokes that event so every listening window
 * redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_autoMove : ui_win_base
{

    /// <summary>
    /// Two potions buy one autosell charge; the same constant sets the confirmation text and the
    /// amount actually spent.
    /// </summary>
    public const int POTION_TO_AUTOSELL_NEEDNUM = 2;
    public GameObject obj_autoSell;
    public GameObject obj_autoSell_Disabled;
    public Toggle toggle_gem;
    public Toggle toggle_mastery;
    public Toggle toggle_amber;
    public Toggle toggle_boss;
    public Toggle toggle_rare;
    public Toggle toggle_near;
    public Toggle toggle_autoSell;
    public Button button_autosell_add;
    public Text text_autosell_num;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        // Skips the first draw until player data exists, since Refresh_UI reads player.ins.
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
        // Each target unlocks at a mastery_move level: 1 gem, 2 near, 3 mastery, 4 amber, 5 boss,
        // so at level 3 amber and boss stay locked. The rare and autosell toggles are not gated
        // here.
        toggle_gem.interactable = player.ins.mastery.dic["mastery_move"] >= 1;
        toggle_near.interactable = player.ins.mastery.dic["mastery_move"] >= 2;
        toggle_mastery.interactable = player.ins.mastery.dic["mastery_move"] >= 3;
        toggle_amber.interactable = player.ins.mastery.dic["mastery_move"] >= 4;
        toggle_boss.interactable = player.ins.mastery.dic["mastery_move"] >= 5;
		var autoSellIsActive = game.ins.automove.canUse_autoSell;
        obj_autoSell.SetActive(autoSellIsActive);
        obj_autoSell_Disabled.SetActive(!autoSellIsActive);
        if (autoSellIsActive)
        {
            text_autosell_num.text = stringFormat.get_language("automove_autosell_num", player.ins.currency.autosell.toStringFormat(true));
        }
    }
    public void OnClick_Start()
    {
        // At least one of gem, mastery, amber or boss must be on; near and rare only choose the
        // movement state.
        if (!toggle_gem.isOn && !toggle_mastery.isOn && !toggle_amber.isOn && !toggle_boss.isOn)
        {
            ui.ins.alert.alert("alert_automove_cant", true);
        }
        else
        {
            var automoveState =
                !toggle_rare.isOn ? game_automove.State.near : game_automove.State.rare;
            game.ins.automove.Play(toggle_gem.isOn, toggle_mastery.isOn, toggle_amber.isOn, toggle_boss.isOn, toggle_autoSell.isOn, automoveState);
            ui.ins.window.Close();
        }
        UIWarningC4.C4full();
    }

    public void OnClick_Add_Autosell()
    {
        var action = (System.Action)(() =>
        {
            OnClick_Add_Autosell_fast();
        });
        ui.ins.warning.Add("warning_buy_simple", "continue", "cancel", action, 
                           data.ins.currecny.potion.toStringFormat(POTION_TO_AUTOSELL_NEEDNUM, true),
			            data.ins.currecny.autosell.toStringFormat(1, true));
    }

    public void OnClick_Add_Autosell_fast()
    {
        // Both checks run before anything is spent, so a full autosell stock never costs potions.
        if (!player.ins.currency.potion.Can_Use(POTION_TO_AUTOSELL_NEEDNUM))
        {
            ui.ins.alert.alert("alert_no_currency", true);
            return;
        }
        if (!player.ins.currency.autosell.Can_Add(1))
        {
            ui.ins.alert.alert("alert_max_currency", true);
            return;
        }
        player.ins.currency.potion.Use(POTION_TO_AUTOSELL_NEEDNUM);
        player.ins.currency.autosell.Add(1, button_autosell_add.transform.position);
        Refresher.UI.Invoke();
    }
}
