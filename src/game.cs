/*
 * Runs the fishing loop as a chain of coroutine-driven states: sleep, waking, idle, charging a
 * cast, the shot, waiting for a bite, a found window, an initiate step, a timed fight, the fight
 * result, and a done step that casts again. Set_State stops the stored state coroutine, starts the
 * one for the new state and fires a UI refresh. Each state routine ends by calling Set_State for
 * its successor. Input arrives through PointerDown and PointerUp, and outside callers steer the
 * loop with flags (forceIdle, forceShot) that the idle, charge, wait and found loops poll every
 * frame. Taps and other hits go through Fight_Attack into life_left, which the fight loop reads to
 * decide success.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;

public class game : MonoBehaviour
{
    /// <summary>
    /// Singleton access; Awake keeps the first instance, and any later one destroys only its own
    /// component.
    /// </summary>
    public static game ins;
    bool _fish_notice = false;
    public game_fish fish = null;
    public game_fish_legend fish_legend = null;
    public game_fish_infinite fish_infinite = null;
    /// <summary>
    /// Init_Fight is called on every entry at the start of each fight.
    /// </summary>
    public game_turret[] turret = null;
    public game_character character = null;
    public game_balloon balloon = null;
    public game_sonar sonar = null;
    public game_automove automove = null;
    public game_helper helper = null;

    void Awake()
    {
        // Destroy(this) removes this component only, not its GameObject.
        if (ins == null) ins = this;
        else Destroy(this);

        // A refresh puts the loop back to sleep and clears the crit accumulator.
        Refresher.Initiate.AddListener(Refresh_Initiate);

        UIWarningC4.C4showvideo();
    }

    void Update()
    {
        // While the godmod flag is set, a tap is simulated every frame during a fight. The tps cap
        // in PointerDown still limits these to seven counted hits per rolling second.
        if (godmod.ins.isGodmod)
        {
            if (state_now == state.fight) PointerDown();
        }
    }

    /// <summary>
    /// Set only by Start_Game.
    /// </summary>
    public bool started { get; private set; } = false;
    public bool fish_notice
    {
        get { return _fish_notice; }
        set { _fish_notice = value; }
    }

    void Refresh_Initiate()
    {
        Set_State(state.sleep);

        crit_now = 0f;
    }

    /// <summary>
    /// Counts the taps made within the last second. Each counted tap adds one here, and its own
    /// IE_Add_tps coroutine removes it one second later.
    /// </summary>
    public ObscuredInt tps { get; private set; } = 0;
    public float tps_rate
    {
        get
        {
            // Maps the tap count onto 0..1 for the character animation. For example, 3 taps give 3
            // / 7 ≈ 0.43, and the cap of 7 gives 1.
            return (int)tps / (float)7;
        }
    }
    bool forceIdle = false;
    bool forceShot = false;
    /// <summary>
    /// Runs alongside the state coroutine and is not stopped by Set_State, so every decrement still
    /// happens after the state changes.
    /// </summary>
    IEnumerator IE_Add_tps()
    {
        tps++;
        anim.ins.character.Anim_Set_tps(tps_rate);
        anim.ins.fish.Anim_Touch();
        sound.ins.Play_Sfx("sfx_pop_neg");
        yield return new WaitForSeconds(1);
        tps--;
        anim.ins.character.Anim_Set_tps(tps_rate);
        // Floors the counter at zero after the decrement.
        if (tps < 0) tps = 0;
    }
    public ObscuredBool auto { get; private set; }
    public ObscuredBool success { get; private set; }
    public float charge_now { get; private set; }
    /// <summary>
    /// A single countdown shared by every timed state. Each state overwrites it on entry before
    /// counting it down with Time.deltaTime.
    /// </summary>
    [HideInInspector] public ObscuredFloat time_left;
    public float charge_max
    {
        get
        {
            // Without at least one level of mastery_chargepin, a full cast is 1. Otherwise the cap
            // is the pin slider's normalized value, so it can be lower than 1.
            if ((int)player.ins.mastery.dic["mastery_chargepin"] < 1) return 1;
            return ui.ins.center.pin.slider_pin.normalizedValue;
        }
    }
    /// <summary>
    /// For normal fish this counts down from fish.life to 0. For legend and infinite fish,
    /// Fight_Attack adds damage to it instead.
    /// </summary>
    public double life_left { get; private set; }
    public state state_now { get; private set; }
    /// <summary>
    /// True for the same states as isFighting, but only when the current fish is a legend.
    /// </summary>
    public bool Is_Fighting_Legend
    {
        get
        {
            if (fish.fish != null && fish.fish.type == data_fish.Type.legend)
            {
                if (state_now == state.found) return true;
                if (state_now == state.fight) return true;
                if (state_now == state.initiate) return true;
                if (state_now == state.fightDone) return true;
                if (state_now == state.done) return true;
            }
            return false;
        }
    }
    public bool isFighting
    {
        get
        {
            if (state_now == state.found) return true;
            if (state_now == state.fight) return true;
            if (state_now == state.initiate) return true;
            if (state_now == state.fightDone) return true;
            if (state_now == state.done) return true;
            return false;
        }
    }
    /// <summary>
    /// A crit accumulator: each counted tap adds crit_rate, and a tap that finds it above 1 crits
    /// and spends 1.
    /// </summary>
    ObscuredFloat crit_now;
    IEnumerator coroutine = null;
    /// <summary>
    /// state_now is assigned before StartCoroutine. Unity runs the new routine synchronously up to
    /// its first yield, so that code already sees the new state, and the UI refresh comes after it.
    /// </summary>
    void Set_State(state targetState)
    {
        // State routines call Set_State from inside themselves, so this also halts the caller, and
        // it does not resume after its next yield.
        if(coroutine != null) StopCoroutine(coroutine);
        switch (targetState)
        {
            case state.sleep: coroutine = IE_Sleep(); break;
            case state.sleepToIdle: coroutine = IE_SleepToIdle(); break;
            case state.idle: coroutine = IE_Idle(); break;
            case state.charge: coroutine = IE_Charge(); break;
            case state.shot: coroutine = IE_Shot(); break;
            case state.wait: coroutine = IE_Wait(); break;
            case state.waitToIdle: coroutine = IE_WaitToIdle(); break;
            case state.found: coroutine = IE_Found(); break;
            case state.initiate: coroutine = IE_Initiate(); break;
            case state.fight: coroutine = IE_Fight(); break;
            case state.fightDone: coroutine = IE_FightDone(); break;
            case state.done: coroutine = IE_Done(); break;
        }
        state_now = targetState;
        StartCoroutine(coroutine);
        Refresher.UI.Invoke();
    }
    IEnumerator IE_Sleep()
    {
        charge_now = 0f;
        anim.ins.character.Anim_Play(anim_character.state.sleep);
        anim.ins.pet.ResetAndSleep();
        yield break;
    }
    IEnumerator IE_SleepToIdle()
    {
        charge_now = 0f;
        anim.ins.character.Anim_Play(anim_character.state.sleep_to_idle);
        anim.ins.pet.sleeping = false;
        anim.ins.pet.fighting = false;
        // Anim_Length is read one frame after Anim_Play, and that length is then counted down
        // before moving on.
        yield return null;
        time_left = anim.ins.character.Anim_Length;
        while (time_left > 0)
        {
            time_left -= Time.deltaTime;
            yield return null;
        }
        // The start tutorial is shown only while no successful catch is recorded and the ship is
        // at its start position.
        if (player.ins.record.Get_Dic("record_fish_success").isZero && player.ins.ship.isStartPos)
        {
            ui.ins.popup.Add_tutorial("tutorial_start");
        }
        // Uncleared quests are added each time the character finishes waking.
        player.ins.quest.Add_Quest_List(data.ins.quest.Get_Uncleared_Quest_List());
        Set_State(state.idle);
    }
    IEnumerator IE_Idle()
    {
        // Entering idle consumes any pending Force_Idle request.
        forceIdle = false;
        charge_now = 0f;
        anim.ins.character.Anim_Play(anim_character.state.idle);
        anim.ins.fish.Anim_Play(anim_fish.state.idle);
        anim.ins.pet.sleeping = false;
        anim.ins.pet.fighting = false;
        while (true)
        {
            // A pending Force_Shot is consumed here. With chargepin mastery at 2 or more it casts
            // at the full charge_max; otherwise the flag is only cleared.
            if (forceShot)
            {
                if ((int)player.ins.mastery.dic["mastery_chargepin"] >= 2)
                {
                    charge_now = charge_max;
                    Set_State(state.shot);
                }
                forceShot = false;
            }
            yield return null;
        }
    }
    IEnumerator IE_Charge()
    {
        if(addon.ins.setting.tip == 1)
        {
            ui.ins.alert.alert("alert_tip_fish_charge", 4, false);
        }
        anim.ins.character.Anim_Play(anim_character.state.charge);
        anim.ins.pet.sleeping = false;
        anim.ins.pet.fighting = false;
        charge_now = 0f;
        sound.ins.Play_Channel("fishing", "sfx_fish_charge", false);
        while (true)
        {
            anim.ins.character.Anim_Set_charge(charge_now);
            // Charge rises by half a unit per second. For example, reaching a cap of 1 takes 2
            // seconds, and a slider cap of 0.6 takes 1.2 seconds. The cast itself happens in
            // PointerUp, with whatever value charge_now has reached.
            charge_now += Time.deltaTime / 2f;
            charge_now = Mathf.Clamp(charge_now, 0f, charge_max);
            // Once charge_now is capped, the charge sound is stopped again on every frame.
            if (charge_now >= charge_max){
                sound.ins.Stop_Channel("fishing");
            }
            if (forceIdle) Set_State(state.idle);
            yield return null;
        }
    }
    IEnumerator IE_Shot()
    {
        sound.ins.Stop_Channel("fishing");
        anim.ins.character.Anim_Play(anim_character.state.shot);
        anim.ins.fish.Anim_Play(anim_fish.state.idle);
        anim.ins.pet.sleeping = false;
        anim.ins.pet.fighting = false;
        yield return null;
        time_left = anim.ins.character.Anim_Length;
        while (time_left > 0)
        {
            time_left -= Time.deltaTime;
            yield return null;
        }
        Set_State(state.wait);
    }
    IEnumerator IE_Wait()
    {
        // The wait is drawn at random and then shortened by the fish skill multiplier. For
        // example, a range of 10 to 20 with a multiplier of 2 gives 5 to 10 seconds.
        time_left = Random.Range(data.ins.setting.time_wait_min, data.ins.setting.time_wait_max);
        time_left /= player.ins.skill.Get_mult_now(data.ins.skill.fish);
        while (time_left > 0)
        {
            time_left -= Time.deltaTime;
            // forceIdle is not cleared here; it stays set until IE_Idle runs.
            if (forceIdle) Set_State(state.waitToIdle);
            yield return null;
        }
        Set_State(state.found);
    }
    IEnumerator IE_WaitToIdle()
    {
        if (addon.ins.setting.tip == 1)
        {
            ui.ins.alert.alert("alert_tip_fish_waitToIdle", 4, false);
        }
        anim.ins.character.Anim_Play(anim_character.state.wait_to_idle);
        yield return null;
        time_left = anim.ins.character.Anim_Length;
        while (time_left > 0)
        {
            time_left -= Time.deltaTime;
            yield return null;
        }
        Set_State(state.idle);
    }
    IEnumerator IE_Found()
    {
        if (addon.ins.setting.tip == 1)
        {
            ui.ins.alert.alert("alert_tip_fish_found_vibrate", 7, false);
        }
        // The cast charge is passed into the fish selection.
        fish.Set_Fish(charge_now);
        player.ins.dimension.onEnterFakeDimension();
        // The vibration and bell play only when this bite cannot be handled automatically, meaning
        // mastery_auto is below 2 or the fish cannot be auto-caught.
        if((int)player.ins.mastery.dic["mastery_auto"] < 2 || !fish.canAuto)
        {
            addon.ins.setting.Vibrate_Play();
            sound.ins.Play_Sfx("sfx_fx_bell");
        }
        anim.ins.character.Anim_Play(anim_character.state.found);
        // The catch window is time_found divided by the skill multiplier. For manual bites without
        // the skill boost it is raised to 2 seconds. For example, 3 / 2 = 1.5 becomes 2.
        time_left = data.ins.setting.time_found / player.ins.skill.Get_mult_now(data.ins.skill.fish);
        if(time_left <= 2f)
        {
            if ((int)player.ins.mastery.dic["mastery_auto"] < 2 || !fish.canAuto)
            {
                if (!player.ins.skill.dic[data.ins.skill.fish].boost_enabled) time_left = 2f;
            }
        }
        while (time_left > 0)
        {
            // If the ship is not at the place the fish needs, the window ends early and the code
            // still moves on to initiate.
            if(fish.fish.need_place != null && !player.ins.ship.isPlace(fish.fish.need_place))
            {
                ui.ins.alert.alert("alert_fish_needPlace", true);
                break;
            }
            time_left -= Time.deltaTime;
            // Calling Set_State halts this routine, so initiate below is reached only when the
            // window ends or breaks.
            if (forceIdle) Set_State(state.waitToIdle);
            yield return null;
        }
        // This is reached only if the window ran out or broke without a tap; a tap in PointerDown
        // goes straight to initiate with auto false. auto becomes true only when the fish allows
        // it and the character has autofight on.
        if (!fish.canAuto ||
            character.autofight == false)
        {
            auto = false;
            Set_State(state.initiate);
        }
        else
        {
            auto = true;
            Set_State(state.initiate);
        }
    }
    IEnumerator IE_Initiate()
    {
        // For hidden fish, a manual catch succeeds and an automatic one fails, and neither starts
        // a fight.
        if (fish.fish.type == data_fish.Type.hidden)
        {
            success = !auto;
            if (success)
            {
                anim.ins.character.Anim_Play(anim_character.state.initiate_success);
                anim.ins.fish.Anim_Play(anim_fish.state.auto_success);
            }
            else
            {
                anim.ins.character.Anim_Play(anim_character.state.initiate_fail);
                anim.ins.fish.Anim_Play(anim_fish.state.auto_fail);
            }
            yield return null;
            // On success, the wait lasts as long as the fish animation; otherwise it lasts as long
            // as the character animation.
            time_left = success ? anim.ins.fish.Anim_Length : anim.ins.character.Anim_Length;
            while (time_left > 0)
            {
                time_left -= Time.deltaTime;
                yield return null;
            }
            Set_State(state.done);
        }
        else if (fish.fish.type == data_fish.Type.legend)
        {
            // For legend fish, only a manual catch leads to a fight, which uses the legend camera.
            success = !auto;
            if (success)
            {
                anim.ins.character.Anim_Play(anim_character.state.initiate_success);
                anim.ins.fish.Anim_Play(anim_fish.state.initiate_fight);
            }
            else
            {
                anim.ins.character.Anim_Play(anim_character.state.initiate_fail);
                anim.ins.fish.Anim_Play(anim_fish.state.auto_fail);
            }
            yield return null;
            time_left = success ? anim.ins.fish.Anim_Length : anim.ins.character.Anim_Length;
            while (time_left > 0)
            {
                time_left -= Time.deltaTime;
                yield return null;
            }
            if (success)
            {
                cam.ins.game.Set_State(cam_game.State.fight_legend);
                Set_State(state.fight);
            }
            else Set_State(state.done);
        }
        else if (fish.fish.type == data_fish.Type.infinite)
        {
            // Infinite fish behave like legend fish, including the legend fight camera.
            success = !auto;
            if (success)
            {
                anim.ins.character.Anim_Play(anim_character.state.initiate_success);
                anim.ins.fish.Anim_Play(anim_fish.state.initiate_fight);
            }
            else
            {
                anim.ins.character.Anim_Play(anim_character.state.initiate_fail);
                anim.ins.fish.Anim_Play(anim_fish.state.auto_fail);
            }
            yield return null;
            time_left = success ? anim.ins.fish.Anim_Length : anim.ins.character.Anim_Length;
            while (time_left > 0)
            {
                time_left -= Time.deltaTime;
                yield return null;
            }
            if (success)
            {
                cam.ins.game.Set_State(cam_game.State.fight_legend);
                Set_State(state.fight);
            }
            else Set_State(state.done);
        }
        else if (auto)
        {
            if (fish.fish.type == data_fish.Type.hidden) success = true;
            else success = player.ins.fish.Auto_Success(fish.fish, fish.lv);
            if (success)
            {
                anim.ins.character.Anim_Play(anim_character.state.initiate_success);
                anim.ins.fish.Anim_Play(anim_fish.state.auto_success);
            }
            else
            {
                anim.ins.character.Anim_Play(anim_character.state.initiate_fail);
                anim.ins.fish.Anim_Play(anim_fish.state.auto_fail);
            }
            yield return null;
            time_left = anim.ins.character.Anim_Length;
            while (time_left > 0)
            {
                time_left -= Time.deltaTime;
                yield return null;
            }
            Set_State(state.done);
        }
        else
        {
            // A manual catch of a normal fish always starts a fight, and boss fish also switch the
            // camera.
            anim.ins.character.Anim_Play(anim_character.state.initiate_success);
            anim.ins.fish.Anim_Play(anim_fish.state.initiate_fight);

            if (fish.fish.type == data_fish.Type.boss) cam.ins.game.Set_State(cam_game.State.fight_boss);

            yield return null;
            time_left = anim.ins.character.Anim_Length;
            while (time_left > 0)
            {
                time_left -= Time.deltaTime;
                yield return null;
            }
            Set_State(state.fight);
        }
    }
    IEnumerator IE_Fight()
    {
        if (addon.ins.setting.tip == 1)
        {
            ui.ins.alert.alert("alert_tip_fish_fight", 7, false);
        }
        anim.ins.character.Anim_Play(anim_character.state.fight);
        anim.ins.fish.Anim_Play(anim_fish.state.fight);
        anim.ins.pet.sleeping = false;
        anim.ins.pet.fighting = true;
        int num = turret.Length;
        // Turrets are reset before the timers start.
        for (int i = 0; i < num; i++) turret[i].Init_Fight();

        time_left = fish.time;
        life_left = fish.life;

        sound.ins.Play_Channel("fish_fight", "ambient_fish_fight", true, sound.group_type.ambient);
        // When the fish has no bgm of its own, the track name is built from its type name.
        if (fish.fish.bgm == null) sound.ins.Play_Channel("fish_fight_2", $"bgm_fish_fight_{fish.fish.type.ToString()}", true, sound.group_type.bgm);
        else sound.ins.Play_Channel("fish_fight_2", fish.fish.bgm, true, sound.group_type.bgm);

        anim.ins.fish.Play_Particle_Water(true);
        // Legend and infinite fights only run the clock down. Damage adds to life_left instead of
        // ending the fight, and the result is always a success.
        if (fish.fish.type == data_fish.Type.legend || fish.fish.type == data_fish.Type.infinite)
        {
            if (fish.fish.type == data_fish.Type.legend) fish_legend.Play();
            else fish_infinite.Play();
            while (time_left > 0)
            {
                if (fish.fish.need_place != null && !player.ins.ship.isPlace(fish.fish.need_place))
                {
                    ui.ins.alert.alert("alert_fish_needPlace", true);
                    break;
                }
                time_left -= Time.deltaTime;
                if (time_left < 0) time_left = 0;
                yield return null;
            }
            success = true;
            Set_State(state.fightDone);
            yield break;
        }
        // A normal fight ends when time runs out, when life reaches zero, or when the ship leaves
        // the required place.
        while (time_left > 0 && life_left > 0)
        {
            if (fish.fish.need_place != null && !player.ins.ship.isPlace(fish.fish.need_place))
            {
                ui.ins.alert.alert("alert_fish_needPlace", true);
                break;
            }
            time_left -= Time.deltaTime;
            if (time_left < 0) time_left = 0;
            yield return null;
        }
        // Success is decided only by life_left, so a fight that ends on time or by leaving the
        // place with life remaining is a failure.
        success = life_left <= 0;
        Set_State(state.fightDone);
    }
    IEnumerator IE_FightDone()
    {
        cam.ins.game.Set_State(cam_game.State.idle);
        sound.ins.Stop_Channel("fish_fight");
        sound.ins.Stop_Channel("fish_fight_2");
        anim.ins.fish.Play_Particle_Water(false);
        if (success)
        {
            anim.ins.character.Anim_Play(anim_character.state.fight_success);
            anim.ins.fish.Anim_Play(anim_fish.state.fight_success);
        }
        else
        {
            anim.ins.character.Anim_Play(anim_character.state.fight_fail);
            anim.ins.fish.Anim_Play(anim_fish.state.fight_fail);
        }
        yield return null;
        // The wait lasts for the longer of the character and fish result animations.
        time_left = Mathf.Max(anim.ins.character.Anim_Length, anim.ins.fish.Anim_Length);
        while (time_left > 0)
        {
            time_left -= Time.deltaTime;
            yield return null;
        }
        Set_State(state.done);
    }
    IEnumerator IE_Done()
    {
        // Finish_Fish receives the result before the fish is unset and the dimension is exited.
        fish.Finish_Fish(success);
        anim.ins.fish.UnSet_Fish();
        player.ins.dimension.onExitFakeDimension();
        if (success)
        {
            sound.ins.Play_Sfx("sfx_fx_success");
            anim.ins.character.Anim_Play(anim_character.state.done_success);
            // The pet is set to fighting only in IE_Fight, so catches that had no fight skip the
            // pet reaction.
            if(anim.ins.pet.fighting)
            {
                anim.ins.pet.fighting_success();
            }
        }
        else
        {
            sound.ins.Play_Sfx("sfx_fx_fail");
            anim.ins.character.Anim_Play(anim_character.state.done_fail);
            if(anim.ins.pet.fighting)
            {
                anim.ins.pet.fighting_fail();
            }
        }
        // The pause after a catch is time_done divided by the skill multiplier.
        time_left = data.ins.setting.time_done / player.ins.skill.Get_mult_now(data.ins.skill.fish);
        while (time_left > 0)
        {
            time_left -= Time.deltaTime;
            yield return null;
        }
        // Unless the ship is in an unfishable spot, the loop casts again on its own. charge_now is
        // not reset between the shot and here, so the recast reuses the previous charge.
        if (player.ins.ship.isUnFishable) Set_State(state.idle);
        else Set_State(state.shot);
    }

    public enum state
    {
        sleep,
        sleepToIdle,
        idle,
        charge,
        shot,
        wait,
        waitToIdle,
        found,
        initiate,
        fight,
        fightDone,
        done
    }

    public void PointerDown()
    {
        // Input is ignored until player data has loaded.
        if (!player.isLoaded) return;
        switch (state_now)
        {
            case state.sleep:
                Set_State(state.sleepToIdle);
                break;
            case state.idle:
                data_place_element place_now = player.ins.ship.place_now;
                if (place_now != null)
                {
                    // Harbor, special, monument and farm places block casting and only show an
                    // alert when tips are enabled. Any other place type, or no place at all,
                    // starts a charge.
                    switch (place_now.type)
                    {
                        case data_place.Type.harbor:
                            if (addon.ins.setting.tip > 0) ui.ins.alert.alert("alert_is_harbor", true);
                            break;
                        case data_place.Type.special:
                            if (addon.ins.setting.tip > 0) ui.ins.alert.alert("alert_is_special", true);
                            break;
                        case data_place.Type.monument:
                            if (addon.ins.setting.tip > 0) ui.ins.alert.alert("alert_is_monument", true);
                            break;
                        case data_place.Type.farm:
                            if (addon.ins.setting.tip > 0) ui.ins.alert.alert("alert_is_farm", true);
                            break;
                        default:
                            Set_State(state.charge);
                            break;
                    }
                }
                else
                {
                    Set_State(state.charge);
                }
                break;
            case state.found:
                auto = false;
                Set_State(state.initiate);
                break;
            case state.fight:
                // A tap counts only while fewer than 7 taps fall within the last second.
                if (tps < 7)
                {
                    bool isCrit = false;
                    // The check runs before adding, and it is a strict greater-than. For example,
                    // with crit_rate 0.3 the accumulator goes 0.3, 0.6, 0.9, 1.2 over four taps,
                    // and the fifth tap crits, leaving 0.2 + 0.3 = 0.5.
                    if (crit_now > 1)
                    {
                        isCrit = true;
                        crit_now--;
                    }
                    crit_now += player.ins.status.crit_rate;
                    // Each tap deals a fifth of the character's total dps.
                    Fight_Attack(player.ins.character.dps_total / (float)5, isCrit);
                    StartCoroutine(IE_Add_tps());
                }
                break;
        }
    }

    /// <summary>
    /// Releasing during a charge casts with the charge reached so far; release has no effect in
    /// other states.
    /// </summary>
    public void PointerUp()
    {
        if (!player.isLoaded) return;
        switch (state_now)
        {
            case state.charge:
                Set_State(state.shot);
                break;
        }
    }

    public void Fight_Attack(double damage, bool isCrit)
    {
        // Hits that arrive outside a fight are dropped.
        if (state_now != state.fight) return;
        if (isCrit) damage *= player.ins.status.crit_mult;
        if (fish.fish.type != data_fish.Type.legend && fish.fish.type != data_fish.Type.infinite)
        {
            // Damage is clamped to the remaining life, so the reported number never exceeds it.
            // For example, 50 damage against 30 life reports 30 and sets life to 0.
            if (life_left <= damage)
            {
                damage = life_left;
                life_left = 0f;
            }
            else life_left -= damage;
        }
        else
        {
            life_left += damage;
        }
        // The number shown is the damage after the crit multiplier and clamping.
        ui.FishDmg(damage, isCrit);
    }

    public void Fight_Giveup()
    {
        // Giving up counts as a failed fight and still plays the fail result and the done step.
        if (state_now != state.fight) return;
        success = false;
        Set_State(state.fightDone);
    }

    /// <summary>
    /// Sets a request that the charge, wait and found loops act on: charge goes to idle, while wait
    /// and found go to waitToIdle. It stays set until idle is entered or Force_Idle_cancel runs.
    /// </summary>
    public void Force_Idle()
    {
        if (state_now != state.idle)
        {
            forceIdle = true;
        }
    }

    public void Force_Idle_cancel()
    {
        forceIdle = false;
    }

    public void Start_Game(bool started)
    {
        ui.ins.warning.Close();
        ui.ins.window.CloseAll();
        ui.ins.tab_bottom.Close_All();
        cam.ins.Set_Mod(cam.mode.main);
        ui.ins.myAnim.SetBool("started", started);
        // The started flag picks between the idle and start camera states.
        if (started) cam.ins.game.Set_State(cam_game.State.idle);
        else cam.ins.game.Set_State(cam_game.State.start);
        // Water particles are turned off only when the animation objects exist.
        if (anim.ins != null && anim.ins.fish != null) anim.ins.fish.Play_Particle_Water(false);
        this.started = started;
        UIWarningC4.C4full();
    }

    /// <summary>
    /// Works only with chargepin mastery at 2 or more, and only from idle or waitToIdle. From
    /// waitToIdle the flag survives until IE_Idle consumes it and casts.
    /// </summary>
    public void Force_Shot()
    {
        if ((int)player.ins.mastery.dic["mastery_chargepin"] >= 2)
        {
            forceIdle = false;
            if (state_now == state.waitToIdle ||
                state_now == state.idle)
            {
                forceShot = true;
            }
        }
    }
}
