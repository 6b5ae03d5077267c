using UnityEngine;

/// <summary>
/// One turret slot's model; its attack clip fires the projectile through an animation event.
/// </summary>
public class anim_turret : MonoBehaviour
{
    public enum State { attack }

    public Animator myAnim;

    public void Anim_Play(State s)
    {
        myAnim.SetTrigger(s.ToString());
    }
}
