/*
 * Turns either the place's free charge or a chosen number of potions into a reward of the target
 * currency. Play_all refuses a currency that is already full, plays at once with the charge when
 * it is ready, and otherwise opens the alchemy window with Play and calculate_reward as callbacks.
 * IE_Play locks the buttons, starts the animation, waits five seconds, then checks again before
 * spending, mails the reward, records, saves and refreshes. The countdown text is redrawn on the
 * UI and per-second refresh events while the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class prefab_place_special_alchemy : MonoBehaviour
{
	public Transform pos_effect;

    public List<Button> button_play;

    public Text text_time;

    public Animator myAnim;

    public ObscuredInt reward_mastery;
    public ObscuredInt reward_gem;

    #region Get from Resource

    /// <summary>
    /// A charge run is priced as this many potions, so with 3 it pays like a three-potion run.
    /// </summary>
    ObscuredInt potion_num_charge = 3;

    #endregion


    private data_currency_element cur_target;

    /// <summary>
    /// Non-null while a run is in progress; Play refuses a new run until IE_Play clears it at the
    /// end.
    /// </summary>
    IEnumerator cor;
    int time_left;

    public player_place_element myPlace { get { return player.ins.place.dic["place_special_alchemy"]; } }

    public void Play_all(data_currency_element cur_target)
    {
        this.cur_target = cur_target;

        if (player.ins.currency.Get_dic(cur_target.name).isFull)
        {
            ui.ins.alert.alert("alert_addon_iap_full", true);
            return;
        }

        if (myPlace.charge_isReady)
        {
            Play(false, potion_num_charge);
        }
        else
        {
            // The window calls Play(true, x) with the chosen potion count and uses
            // calculate_reward to preview the result.
            ui.ins.window.alchemy.Open(
                (x) => Play(true, x),
                calculate_reward
                );
        }
    }

	private void Play (bool use_potion, int potion_count)
	{
		if (cor != null)
		{
			ui.ins.alert.alert ("pleasewait", true);
			return;
		}

		cor = IE_Play (use_potion, potion_count);
		StartCoroutine (cor);
	}

    IEnumerator IE_Play(bool use_potion, int potion_count)
    {
        int listCount = button_play.Count;
        for (int i = 0; i < listCount; ++i)
        {
            button_play[i].interactable = false;
        }
        
        myAnim.SetTrigger("play");


        yield return new WaitForSeconds(5f);

		// The charge or potion stock is checked after the wait, at the moment of spending, not
		// from the state when the run began.
		bool talent_success = false;
        if (use_potion)
        {
            talent_success = player.ins.currency.potion.Can_Use(potion_count);
        }
        else
        {
            talent_success = myPlace.charge_isReady;
        }

        if (talent_success)
        {
            // The reward is worked out before the charge or potions are spent.
            List<CurNumPair> list = calculate_reward(potion_count);

            if (!use_potion)
            {
                myPlace.Use_charge();
            }
            else
            {
                player.ins.currency.potion.Use(potion_count);
            }

			player.ins.currency.Adds_Mail(list, pos_effect.position, true, stringFormat.get_language("mail_alchemy"));

			{
				List<string> strs = new List<string>();
				// Only the first reward entry is shown in the alert.
				strs.Add(string.Format("{0}", list[0].toStringFormat(true)));
				ui.ins.alert.alert("alert_currency_get", true, string.Join("  ", strs.ToArray()));
			}

			player.ins.record.Add_num("record_place_special_alchemy", 1);

            // Saves after both the spending and the mailed reward, so they are stored together.
            player.ins.Save();

            Refresher.UI.Invoke();
            Refresh();

			addon.ins.admob_interstitial.ShowInterstitial ();
        }
        else
        {
            ui.ins.alert.alert("alert_special_alchemy_fail", true);
        }

        // Buttons are freed and the lock cleared on both the success and the failure path.
        for (int i = 0; i < listCount; ++i)
        {
            button_play[i].interactable = true;
        }

        cor = null;
    }

    /// <summary>
    /// Reward is the per-potion amount times the count times (1 + correction); e.g. reward_gem 10,
    /// 3 potions, correction 0.2 gives 10 × 3 × 1.2 = 36. A currency that is neither mastery nor
    /// gem only logs and returns an empty list.
    /// </summary>
    List<CurNumPair> calculate_reward(int potion_count)
    {
        List<CurNumPair> list = new List<CurNumPair>();

        if (cur_target == player.ins.currency.mastery.element)
        {
            list.Add(new CurNumPair(cur_target, reward_mastery * potion_count * (1 + data.ins.setting.skill_potion_correction)));
        }
        else if (cur_target == player.ins.currency.gem.element)
        {
            list.Add(new CurNumPair(cur_target, reward_gem * potion_count * (1 + data.ins.setting.skill_potion_correction)));
        }
        else
        {
            MyDebug.print("Wrong Currency");
        }

        return list;
    }

    #region Refresh

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh);
        Refresher.Sec.AddListener(Refresh);

        // Runs once right away so the text is current before the first event fires.
        Refresh();
    }
     
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh);
        Refresher.Sec.RemoveListener(Refresh);

        // Hiding the object stops a run before it spends anything, so its lock and buttons are freed.
        cor = null;
        for (int i = 0; i < button_play.Count; ++i)
        {
            button_play[i].interactable = true;
        }
    }

    void Refresh()
    {
        time_left = myPlace.charge_time_left;

        // A positive time left shows the countdown; zero or less shows the free-use text.
        if (time_left > 0)
        {
            text_time.text = stringFormat.sec_toTime(time_left, false);
        }
        else
        {
            text_time.text = stringFormat.get_language("freeuse");
        }
    }

    #endregion

    public void Help()
    {
        ui.ins.popup.Add_tutorial("tutorial_special_alchemy");
    }
}
