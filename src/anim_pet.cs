using UnityEngine;

/// <summary>
/// The pet beside the character: asleep until the player wakes up, fighting along in fights.
/// </summary>
public class anim_pet : MonoBehaviour
{
    public Animator myAnim;

    public bool sleeping
    {
        set { myAnim.SetBool("sleeping", value); }
    }

    bool _fighting;
    public bool fighting
    {
        get { return _fighting; }
        set
        {
            _fighting = value;
            myAnim.SetBool("fighting", value);
        }
    }

    /// <summary>
    /// Drops whatever was playing and starts over asleep.
    /// </summary>
    public void ResetAndSleep()
    {
        fighting = false;
        sleeping = true;
        myAnim.Play("sleep");
    }

    public void Upgrade()
    {
        myAnim.SetTrigger("upgrade");
    }

    public void fighting_success()
    {
        fighting = false;
        myAnim.SetTrigger("fight_success");
    }

    public void fighting_fail()
    {
        fighting = false;
        myAnim.SetTrigger("fight_fail");
    }
}
