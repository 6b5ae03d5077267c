using UnityEngine;

/// <summary>
/// Hub of the scene's animated parts: the character, the hooked fish, the pet, the turrets and
/// the shared particle players.
/// </summary>
public class anim : MonoBehaviour
{
    public static anim ins;

    public anim_character character;
    public anim_fish fish;
    public anim_pet pet;
    public anim_particle particle;
    public anim_skill skill;
    /// <summary>
    /// One per turret slot, in the order of game.turret.
    /// </summary>
    public anim_turret[] turret;

    void Awake()
    {
        if (ins == null) ins = this;
        else Destroy(this);
    }
}
