using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared one-off effects, played where they are needed: 0 fish death, 1 good mole, 2 bad mole.
/// </summary>
public class anim_particle : MonoBehaviour
{
    public List<ParticleSystem> particles = new List<ParticleSystem>();

    /// <summary>
    /// An index past the end or an empty slot is ignored, as in Animator_particles.
    /// </summary>
    public void Play(Vector3 position, int index = 0)
    {
        if (index >= particles.Count)
        {
            return;
        }

        if (particles[index] == null)
        {
            return;
        }

        particles[index].transform.position = position;
        // Stopping first restarts the effect even if it is still running elsewhere.
        particles[index].Stop();
        particles[index].Play();
    }
}
