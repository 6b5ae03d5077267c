/*
 * Restarts the particle system at a list index, doing nothing for an index past the end or an
 * empty slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Animator_particles : MonoBehaviour
{
    public List<ParticleSystem> particles = new List<ParticleSystem>();

    public void particle_play(int no)
    {
        if (no >= particles.Count)
        {
            return;
        }

        if (particles[no] == null)
        {
            return;
        }

        // Stopping first makes Play begin the effect again even when the system is already
        // playing.
        particles[no].Stop();
        particles[no].Play();
    }
}
