/*
 * Runs each skill as a timed buff in which time_now holds the seconds left. Charge_skill spends
 * mana, buying any shortfall with potions, to add time. Update counts every skill down,
 * auto-charges at most one skill per frame and regenerates mana, but does nothing until
 * player.isLoaded. Load rebuilds dic from the skill data list and the saved times. Get_mult_now
 * returns 1 while a skill is off, and otherwise its base or boosted multiplier.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class player_skill : MonoBehaviour {

    /// <summary>
    /// One day in seconds; Charge_skill refuses only above it, so one more charge can carry a skill
    /// past it.
    /// </summary>
    public const double TIME_MAX = 24 * 60 * 60;
    public Dictionary< data_skill_element , player_skill_element > dic;
    float time_mana = 0f;
    public const float BOOST_COOLTIME = 30.0f;

    void Awake () {
        Refresher.Save.AddListener( Save );
        Refresher.Load.AddListener( Load );
        Refresher.Initiate.AddListener( Refresh_Initiate );
    }

    void Update () {

        if ( !player.isLoaded ) return;
        Update_Skill();
        Update_Mana();

    }

    public void Load () {
        dic = new Dictionary< data_skill_element , player_skill_element >();

        foreach ( var skill in data.ins.skill.list )
        {
            if( !dic.ContainsKey( skill ) )
            {
                dic.Add( skill , new player_skill_element() );
            }
            dic[skill].time_now = player.ins.json[ "skill" ][ skill.name_withoutPrefix ][ "time" ].AsDouble;
            // Set to the saved time so rate starts at 1 after loading.
            dic[skill].time_max_charged = player.ins.json[ "skill" ][ skill.name_withoutPrefix ][ "time" ].AsDouble;
        }

    }

    public void Save () {
        foreach ( var skill in data.ins.skill.list ) {
            if ( dic.ContainsKey(skill) ) {
                player.ins.json[ "skill" ][ skill.name_withoutPrefix ][ "time" ].AsDouble = dic[skill].time_now;
            }
        }
    }

    /// <summary>
    /// Turns boost and auto off for every skill; remaining times and boost cooldowns are kept.
    /// </summary>
    void Refresh_Initiate () {
        time_mana = 0;
        foreach ( var item in dic ) {
            item.Value.boost_enabled = false;
            item.Value.auto_enabled = false;
        }
    }

    void Update_Skill () {
        data_skill_element target = null;
        // With mana full, charges the auto skill with the least time left, cheaper first on ties.
        // Otherwise only expired auto skills that current mana already covers qualify, cheapest
        // first.
        if ( player.ins.currency.mana.num >= data.ins.currecny.mana.max ) {
            target = dic
                .Where( item => item.Value.auto_enabled && item.Value.time_now < TIME_MAX )
                .OrderBy( item => item.Value.time_now )
                .ThenBy ( item => Get_mana_need(item.Key))
                .Select( item => item.Key)
                .FirstOrDefault();
        } else
        {
            target =dic
                .Where( item => item.Value.auto_enabled && item.Value.time_now <= 0f && Get_mana_need( item.Key) <= player.ins.currency.mana.num )
                .OrderBy( item => Get_mana_need( item.Key ))
                .Select( item => item.Key)
                .FirstOrDefault();
        }
        if ( target != null )
        {
            Charge_skill( target );
        }

        bool is_change = false;
        foreach ( var item in dic ) {
            player_skill_element _o = item.Value;
            if ( _o.time_now > 0f )
            {
                // Boosted skills drain at double rate.
                _o.time_now -= Time.deltaTime * ( !_o.boost_enabled ? 1 : 2 );
                if ( _o.time_now <= 0 ) {
                    _o.time_now = 0;
                    // Clearing the charged total makes rate read 0; the UI refresh fires once per
                    // frame however many skills expired.
                    _o.time_max_charged = 0;
                    is_change = true;
                }
            }
            if (_o.boost_cooltime > 0f)
            {
                _o.boost_cooltime -= Time.deltaTime;
            }
        }
        if ( is_change )
        {
            Refresher.UI.Invoke();
        }
    }

    void Update_Mana () {
        time_mana += Time.deltaTime * player.ins.status.mana_regen;
        // Adds whole mana only: the counter resets to 0 instead of carrying the surplus, so at
        // most one mana is added per frame. Regen 120 at 60 frames per second still gives 60 per
        // second.
        if ( time_mana > 1f ) {
            player.ins.currency.mana.Add( 1 );
            time_mana = 0f;
            Refresher.UI.Invoke();
        }
    }

    public float Get_mult_now (data_skill_element skill) {
        if ( dic[skill].isOn ) {
            if ( dic[skill].boost_enabled ) {
                return Get_mult_withBoost( skill );
            }
            else {
                return Get_mult_base( skill );
            }
        }
        return 1;
    }

    public float  Get_mult_base (data_skill_element skill) {
        return skill.mult * ( 1 + player.ins.relic.Get_stat_now( "relic_005" ) );
    }

    public float Get_mult_withBoost (data_skill_element skill) {
        // Example: base 2, boost_mult_base 0.5, boost_mult 0.1 and skill boost mastery 3 give 2 ×
        // (1 + 0.5 + 0.2) = 3.4.
        return Get_mult_base( skill ) * ( 1 + skill.boost_mult_base + skill.boost_mult * ( player.ins.mastery.dic[ "mastery_skill_boost" ] - 1 ) ); 
    }

    public void Charge_skill ( data_skill_element skill ) {
      
        // max check
        if ( dic[skill].time_now > TIME_MAX )
        {
            ui.ins.alert.alert( "alert_skill_max" , true);
            return;
        }
        // manaCheck
        int need = Get_mana_need( skill );
        if ( !player.ins.currency.mana.Can_Use( need ) )
        {
            double manaLack = need - player.ins.currency.mana.num;
            // Buys just enough potions: need 50, mana 20 and 25 mana per potion give a lack of 30
            // and 2 potions, so mana rises to 70 and falls to 20 after the cost.
            double potionNeed = System.Math.Ceiling(manaLack / data.ins.setting.skill_potion_mana);
            if ( !player.ins.currency.potion.Can_Use( potionNeed ) )
            {
                ui.ins.alert.alert( "alert_no_potion", true );
                return;
            }
            player.ins.currency.mana.Add(data.ins.setting.skill_potion_mana * potionNeed);
            player.ins.currency.potion.Use( potionNeed );

            sound.ins.Play_Sfx( "sfx_drink" );
        }

        player.ins.currency.mana.Use( need );
        // add time
        player_skill_element _o = dic[ skill ];
        _o.time_now += Get_time_add( skill );
        // The new total becomes the rate denominator, so rate returns to 1 after every charge.
        dic[skill].time_max_charged = dic[skill].time_now;

        anim.ins.skill.particle_skill.Play();
        sound.ins.Play_Sfx( "sfx_fx_skill" );
        player.ins.quest.Add_Task( skill.name , 1 );
        Refresher.UI.Invoke();

	}

    public float Get_time_add (data_skill_element skill) {
        // Base duration grows by the summed skill multiplier of the skin stats, e.g. 600 × (1 +
        // 0.2) = 720.
        return skill.time * ( 1 + player.ins.skin.Get_Stat(data_skin.Type.skill).multSum ) ;
    }

    public int Get_mana_need ( data_skill_element skill ) {
        // Mastery subtracts one mana per level, e.g. 30 − 5 = 25; nothing here clamps the result.
        return (int)skill.need_mana - (int)player.ins.mastery.dic[ skill.mastery.name ];
    }

    public bool Get_Boost_enabled ( data_skill_element skill ) {
        return player.ins.mastery.dic[ "mastery_skill_boost" ] > 0;
    }

    public void Use_Boost ( data_skill_element skill ) {

        if ( !Get_Boost_enabled( skill ) ) return;
        if ( dic[skill].boost_cooltime > 0 )
        {
            ui.ins.alert.alert("alert_skill_boost_notyet", true);
            return;
        }
        // Switching on and switching off both start the 30-second cooldown.
        dic[ skill ].boost_enabled = !dic[ skill ].boost_enabled;
        dic[ skill ].boost_cooltime = BOOST_COOLTIME;
	}

    /// <summary>
    /// Turns the skill's auto-cast on or off; refused until auto-cast mastery is learnt.
    /// </summary>
    public void Use_Auto ( data_skill_element skill ) {
        if ( !canAuto ) return;
        dic[ skill ].auto_enabled = !dic[ skill ].auto_enabled;
    }

    public bool canAuto {
        get {
            return player.ins.mastery.dic[ "mastery_skill_auto" ] > 0;
        }
    }

    public void Use_Potion () {

        if ( player.ins.currency.potion.Can_Use( 1 ) )
        {
            if ( !player.ins.currency.mana.isFull )
            {
                player.ins.currency.potion.Use( 1 );
                player.ins.currency.mana.Add( data.ins.setting.skill_potion_mana );
                sound.ins.Play_Sfx( "sfx_drink" );
                Refresher.UI.Invoke();
            }
            else
            {
                ui.ins.alert.alert("alert_max_mana", true);
            }
        }
        else
        {
            ui.ins.alert.alert("alert_no_potion", true);
        }
    }
}

/// <summary>
/// Per-skill runtime state: remaining buff time, the total at the last charge, and the boost and
/// auto flags.
/// </summary>
public class player_skill_element {

    public ObscuredDouble time_now;
    public double time_max_charged = 0;

    public float rate {
        get {
            // Fraction of the last charge left: 150 of 600 seconds gives 0.25, and 0 when nothing
            // is charged.
            return time_max_charged > 0 ? ( float ) ( time_now / time_max_charged ) : 0;
        }
    }

    public ObscuredBool boost_enabled;
    public ObscuredDouble boost_cooltime;

    public bool auto_enabled = false;

    public bool isOn {
        get {
            return time_now > 0;
        }
    }
}
