/*
 * Tracks the pet's level and experience on two separate tracks, base and parallel. lv and exp
 * route to one of them by dimension state: Base and Fake_Base use the base track, and any other
 * state uses the parallel one. Load and Save are hooked to the Refresher events in Awake and move
 * both tracks to and from the player JSON under pet/base and pet/parallel. Add_Exp converts
 * experience into levels up to the current over-level cap.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class player_pet : MonoBehaviour {

    ObscuredInt lv_base;
    ObscuredInt lv_parallel;
    ObscuredFloat exp_base;
    ObscuredFloat exp_parallel;

    void Awake () {
        Refresher.Save.AddListener( Save );
        Refresher.Load.AddListener( Load );
    }

    public void Load () {
        load_base();
        load_parallel();
    }
    void load_base()
    {
        // Missing keys default to level 1 and 0 experience.
        lv_base = 1;
        if (player.ins.json["pet"]["base"]["lv"] != null)
        {
            lv_base = player.ins.json["pet"]["base"]["lv"].AsInt;
        }
        exp_base = 0;
        if (player.ins.json["pet"]["base"]["exp"] != null)
        {
            exp_base = player.ins.json["pet"]["base"]["exp"].AsFloat;
        }
    }
    void load_parallel()
    {
        lv_parallel = 1;
        if (player.ins.json["pet"]["parallel"]["lv"] != null)
        {
            lv_parallel = player.ins.json["pet"]["parallel"]["lv"].AsInt;
        }
        exp_parallel = 0;
        if (player.ins.json["pet"]["parallel"]["exp"] != null)
        {
            exp_parallel = player.ins.json["pet"]["parallel"]["exp"].AsFloat;
        }
    }
    public void Save () {
        player.ins.json[ "pet" ][ "base" ][ "lv" ].AsInt = lv_base;
        player.ins.json[ "pet" ][ "base" ][ "exp" ].AsFloat = exp_base;
        player.ins.json["pet"]["parallel"]["lv"].AsInt = lv_parallel;
        player.ins.json["pet"]["parallel"]["exp"].AsFloat = exp_parallel;
    }

    public ObscuredInt lv
    {
        get
        {
            if (player.ins.dimension.dimension_state != player_dimension.Dimension_State.Base && player.ins.dimension.dimension_state != player_dimension.Dimension_State.Fake_Base)
            {
                return lv_parallel;
            }
            else {
                return lv_base;
            }
        }
        set
        {
            if (player.ins.dimension.dimension_state != player_dimension.Dimension_State.Base && player.ins.dimension.dimension_state != player_dimension.Dimension_State.Fake_Base)
            {
                lv_parallel = value;
            }
            else
            {
                lv_base = value;
            }
        }
    }
    public ObscuredFloat exp
    {
        get
        {
            if (player.ins.dimension.dimension_state != player_dimension.Dimension_State.Base && player.ins.dimension.dimension_state != player_dimension.Dimension_State.Fake_Base)
            {
                return exp_parallel;
            }
            else
            {
                return exp_base;
            }
        }
        private set
        {
            if (player.ins.dimension.dimension_state != player_dimension.Dimension_State.Base && player.ins.dimension.dimension_state != player_dimension.Dimension_State.Fake_Base)
            {
                exp_parallel = value;
            }
            else
            {
                exp_base = value;
            }
        }
    }


    public float exp_need {
        get {
            // Rises 0.5% per level: level 1 needs about 4.82, and level 100 about 7.9.
            return 4.8f * Mathf.Pow( 1.005f , (int)lv ); 
        }
    }

    public bool isActivated {
        get {
            return player.ins.quest.done.Contains( data.ins.setting.pet_need_quest );
        }
    }

    public float dps_mult {
        get {
            // Linear in level: with pet_dps_mult 0.1 and an enhance_pet stat of 0.5, level 10
            // gives 1 + 10 × 0.15 = 2.5.
            return 1 + ( (int)lv * ((float)data.ins.setting.pet_dps_mult*( 1 + player.ins.enhance.Get_stat_now( "enhance_pet" ) ) ) ) ;
        }
    }

    /// <summary>
    /// Resets only the parallel track, whatever the current dimension state.
    /// </summary>
    public void reset_parallel_pet()
    {
        lv_parallel = 1;
        exp_parallel = 0;
    }

    public void Add_Exp ( float exp_input ) {
        if ( !isActivated ) return;
        // Input is scaled by the over-level penalty; if the sum goes negative, the unscaled input
        // is used instead.
        float exp_temp = exp + exp_input * player.ins.status.exp_overLv_penalty;
        if( exp_temp < 0 )
        {
            exp_temp = exp_input;
        }
        // exp_need is recomputed on each pass as the level rises, and at the cap the remainder is
        // dropped to 0. The strict comparison means exp exactly equal to exp_need does not level
        // up.
        while (exp_temp > exp_need )
        { 
            if ( lv < player.ins.status.overLv_max_now() )
            {
                exp_temp -= exp_need;
                Add_Lv();
            }
            else
            {
                exp_temp = 0;
                break;
            }
		}
        exp = exp_temp;
	}

    public void  Add_Lv () {
        if ( !isActivated ) return;
		// Plays the pet upgrade animation, then raises the active track's level without checking
		// the cap; Add_Exp does that check.
		anim.ins.pet.Upgrade();
		lv++;
    }

    public void Godmod_Lv_Max () {
        if ( !godmod.ins.isGodmod ) return;
        // Only in god mode; jumps the active track straight to the current over-level cap.
        lv = player.ins.status.overLv_max_now();
    }

    
}
