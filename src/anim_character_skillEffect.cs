/*
 * Each frame, shows particle only while player data is loaded, skill effects are enabled and this
 * skill's player entry is on; otherwise it hides it.
 */
using UnityEngine;

public class anim_character_skillEffect : MonoBehaviour {

    public data_skill_element skill;
    public GameObject particle;

    void Update () {
        if ( player.isLoaded && addon.ins.setting.skill_effect )
        {
            particle.SetActive( player.ins.skill.dic[ skill ].isOn );
        } 
        else
        {
            if ( particle.activeSelf )
            {
                particle.SetActive(false);                
            }
        }
    }
}
