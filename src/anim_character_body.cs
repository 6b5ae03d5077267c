/*
 * Calls my_Anim.Set_Side(true) on enable and Set_Side(false) on disable, and does nothing while
 * my_Anim is unassigned.
 */
using UnityEngine;

public class anim_character_body : MonoBehaviour {

    public anim_character my_Anim;

    void OnEnable () {
        if ( my_Anim != null )
        {
            my_Anim.Set_Side( true );
        }
    }

    void OnDisable () {
        if ( my_Anim != null )
        {
            my_Anim.Set_Side(false);
        }
    }
}
