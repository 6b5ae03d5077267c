using UnityEngine;

/// <summary>
/// Holds the effect played when a skill is charged.
/// </summary>
public class anim_skill : MonoBehaviour
{
    public ParticleSystem particle_skill;
}
