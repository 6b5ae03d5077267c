/*
 * Shows a monument place's level, stat info and upgrade price, redrawn on enable and on each UI
 * refresh broadcast. A click below the current level cap opens a confirmation whose callback calls
 * Upgrade; at the cap it shows the fail alert. Upgrade applies the level at once with a sound and
 * particle. It then broadcasts a UI refresh so every listener, this one included, redraws.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_monument : MonoBehaviour
{
    public Text text_lv;
    public Text text_info;
    public Text text_price;
    public Button button_upgrade;
    public data_place_element place;
    public ParticleSystem particle_upgrade;

    void OnEnable()
    {
       
        Refresher.UI.AddListener(Refresh);

        Refresh();
    }
    void OnDisable()
    {
       
        Refresher.UI.RemoveListener(Refresh);
    }

    void Refresh()
    {
        player_place_element target = player.ins.place.dic[place.name];

        text_lv.text = target.lv.ToString();
        text_info.text = target.Get_Stat_Info();
        

        // A price is shown only below the current cap; at or above it the text reads the locked
        // label.
        if (target.lv < place.upgrade_manager.lv_max_now) //LV이 최대가 아닐 때
        {
            var need = target.Upgrade_need;
            text_price.text = string.Format("{0} ×{1}", need.currency.quad, stringFormat.bigNum_toString(need.num));
        }
        else
        {
            text_price.text = stringFormat.get_quad("locked");
        }


    }

    public void OnClick()
    {
        player_place_element target = player.ins.place.dic[place.name];

        CurNumPair need = target.Upgrade_need;
        if (target.lv < place.upgrade_manager.lv_max_now)
            ui.ins.warning.Add("warning_place_upgrade", "continue", "cancel", () => { Upgrade(); },
                    need.toStringFormat(true), 
                    need.currency.toStringFormat(player.ins.currency.Get_dic(need.currency.name).num, true)
                );
        else
            ui.ins.alert.alert("alert_place_upgrade_fail", true);
    }

    public void Upgrade()
    {
        player_place_element target = player.ins.place.dic[place.name];

        CurNumPair need = target.Upgrade_need;
        // The cap and currency are checked again because the callback runs only when the player
        // confirms, and Upgrade is public.
        if (target.lv >= place.upgrade_manager.lv_max_now)
            ui.ins.alert.alert("alert_place_upgrade_fail", true);
        else if (!player.ins.currency.Can_Use(need))
            ui.ins.alert.alert("alert_no_currency", true);
        else
        {
            sound.ins.Play_Sfx("sfx_fx_skill");
            particle_upgrade.Play();
            target.Upgrade();

            Refresher.UI.Invoke();
        }
    }


}
