/*
 * Forwards calls from a fish prefab to shared singletons: water particles on the fish animator, a
 * death particle at pos_hit's position, and sound effects.
 */
using UnityEngine;

public class prefab_fish : MonoBehaviour
{
    public Transform pos_rod;
    public Transform pos_hit;

    public void Particle_Water_Cam()
    {
        anim.ins.fish.particle_water_cam.Play();
    }

    public void Particle_Water_On()
    {
        anim.ins.fish.Play_Particle_Water(true);
    }

    public void Particle_Water_Off()
    {
        anim.ins.fish.Play_Particle_Water(false);
    }

    public void Particle_Death()
    {
        anim.ins.particle.Play(pos_hit.position);
    }

    public void Play_Sfx_Clip(AudioClip sfx)
    {
        sound.ins.Play_Sfx(sfx);
    }
}
