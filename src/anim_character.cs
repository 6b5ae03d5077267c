using UnityEngine;

/// <summary>
/// The player's character. Each state is a trigger of the same name on its Animator.
/// </summary>
public class anim_character : MonoBehaviour
{
    public enum state
    {
        sleep,
        sleep_to_idle,
        idle,
        charge,
        shot,
        wait_to_idle,
        found,
        initiate_success,
        initiate_fail,
        fight,
        fight_success,
        fight_fail,
        done_success,
        done_fail
    }

    public Animator myAnim;

    public void Anim_Play(state s)
    {
        myAnim.SetTrigger(s.ToString());
    }

    /// <summary>
    /// Length of the clip playing now; read a frame after Anim_Play so the new state is current.
    /// </summary>
    public float Anim_Length
    {
        get { return myAnim.GetCurrentAnimatorStateInfo(0).length; }
    }

    /// <summary>
    /// Share of the tap cap in use (0 to 1), blended into the fight animation's speed.
    /// </summary>
    public void Anim_Set_tps(float rate)
    {
        myAnim.SetFloat("tps", rate);
    }

    public void Anim_Set_charge(float charge)
    {
        myAnim.SetFloat("charge", charge);
    }

    /// <summary>
    /// Switched on while a side-facing body is active.
    /// </summary>
    public void Set_Side(bool on)
    {
        myAnim.SetBool("side", on);
    }
}
