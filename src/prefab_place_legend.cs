/*
 * Runs a legend place: its level markers, the upgrade button and price, and rain and sound that
 * play only while it is the player's current legend place. A tap opens a confirmation for a normal
 * level-up. Confirming starts a coroutine that plays the upgrade animation and applies the level
 * four seconds later, and the cor field blocks further taps until then. UI refresh broadcasts
 * redraw the display.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_legend : MonoBehaviour
{
    public float distance_max;

    public AudioSource audiosource;

    public ParticleSystem particle_rain;

    public data_place_element place;

    public void OnClick()
    {
        // cor is non-null while an upgrade animation is pending, so taps are ignored until it
        // ends.
        if (cor != null) return;

        player_place_element target = player.ins.place.dic[place.name];

        CurNumPair need = target.Upgrade_need;
        // Below the current cap a tap asks to confirm a level-up, and at the cap under level 8 it
        // fails. Only at the cap and level 8 or above can the current legend place, if not yet
        // legend-upgraded, run Upgrade_Legend directly.
        if (target.lv < place.upgrade_manager.lv_max_now)
            ui.ins.warning.Add("warning_place_upgrade", "continue", "cancel", () => { Upgrade(); },
                    need.toStringFormat(true),
                    need.currency.toStringFormat(player.ins.currency.Get_dic(need.currency.name).num, true));
        else if (target.lv < 8)
            ui.ins.alert.alert("alert_place_upgrade_fail", true);
        else if (player.ins.place.place_legend == place && !player.ins.place.place_legend_upgrade)
            player.ins.place.Upgrade_Legend();
    }

    public GameObject obj_legend_upgrade;
    public Text text_info;
    public Text text_price;
    public Button button_upgrade;
    public Animator myAnim;
    public GameObject[] obj_lv;

    void OnEnable()
    {
       
        Refresher.UI.AddListener(Refresh_UI);
        Refresh_UI();
    }

    void OnDisable()
    {
       
        Refresher.UI.RemoveListener(Refresh_UI);
        // Disabling the object stops the upgrade coroutine before it upgrades, so taps are taken again.
        cor = null;
    }

    void Update()
    {
        if (player.ins.place.place_legend == place)
        {
            // Volume falls linearly with horizontal distance from x = 0, up to 0.6: distance_max
            // 10 and x = 4 give (10 - 4) / 10 * 0.6 = 0.36.
            audiosource.volume = (distance_max - Mathf.Abs(transform.position.x)) / distance_max * 0.6f;
            if (particle_rain.isStopped)
            {
                 particle_rain.Play();
            }
        } else
        {
            audiosource.volume = 0f;
            if (particle_rain.isPlaying)
            {
                particle_rain.Stop();
            }
        }
    }

    void Refresh_UI()
    {
        // Level markers follow lv_now: with 3, markers 0 to 2 are shown and the rest are hidden.
        player_place_element target = player.ins.place.dic[place.name];

        //레벨 표시하기
        for (int i = 0, n = obj_lv.Length; i < n; i++)
            obj_lv[i].SetActive(i < target.lv_now);

        // The button is hidden when the character's base rank is below the essence rank, or during
        // found, fight, initiate and fightDone. In those cases the upgrade marker, info and price
        // keep their last values.
        if (player.ins.character.base_rank < player.ins.currency.essence.element.rank)
        {
            button_upgrade.gameObject.SetActive(false);
        }
        else
        {
            if (game.ins.state_now == game.state.found || 
                game.ins.state_now == game.state.fight ||
                game.ins.state_now == game.state.initiate ||
                game.ins.state_now == game.state.fightDone)
            {
                    button_upgrade.gameObject.SetActive(false);
                    
            }
            else
            {
                button_upgrade.gameObject.SetActive(true);

                obj_legend_upgrade.SetActive(player.ins.place.place_legend_upgrade && player.ins.place.place_legend == place);
                text_info.text = target.Get_Stat_Info();
                if (target.lv < place.upgrade_manager.lv_max_now) //LV이 최대가 아닐 때
                {
                    button_upgrade.interactable = true;
                    var need = target.Upgrade_need;
                    text_price.text = string.Format("{0} ×{1}", need.currency.quad, need.num);
                }
                else if (target.lv >= 8 &&
                    player.ins.place.place_legend == place &&
                    !player.ins.place.place_legend_upgrade) ////진화 + 아직 초월 없을 때
                {
                    button_upgrade.interactable = true;
                    // The legend upgrade price is shown as a fixed 250 of essence.
                    text_price.text = string.Format("{0} ×{1}", player.ins.currency.essence.element.quad, 250);
                }
                else
                {
                    button_upgrade.interactable = false;
                    text_price.text = stringFormat.get_quad("locked");
                }
            }
        }
    }

    void Upgrade()
    {
        player_place_element target = player.ins.place.dic[place.name];
        CurNumPair need = target.Upgrade_need;
        if (!player.ins.currency.Can_Use(need))
            ui.ins.alert.alert("alert_no_currency", true);
        else
        {
            // A new start drops any earlier pending coroutine, so at most one of them applies a
            // level.
            if (cor != null) StopCoroutine(cor);
            cor = IE_Upgrade();
            StartCoroutine(cor);
        }



    }

    IEnumerator cor;

    IEnumerator IE_Upgrade()
    {
        player_place_element target = player.ins.place.dic[place.name];

        button_upgrade.interactable = false;
        myAnim.SetTrigger("upgrade");
        // The upgrade is applied only after the four-second animation; disabling the object stops
        // the coroutine, and OnDisable clears cor.
        yield return new WaitForSeconds(4);

        target.Upgrade();

        button_upgrade.interactable = true;

        Refresher.UI.Invoke();

        cor = null;
        yield break;
    }
}
