using UnityEngine;

/// <summary>
/// Ambient (sky and light) animation that cycles on its own unless locked to a point of its cycle.
/// </summary>
public class anim_ambient : MonoBehaviour
{
    public enum LockState { none, locked }

    public Animator myAnim;
    /// <summary>
    /// Seconds one full ambient cycle takes while unlocked.
    /// </summary>
    public float time_cycle = 600f;

    LockState lockState = LockState.none;
    float time_now;

    /// <summary>
    /// locked holds the cycle at time (0 to 1); none lets it run on from where it is.
    /// </summary>
    public void Set_LockState(LockState state, float time)
    {
        lockState = state;
        if (state == LockState.locked)
        {
            time_now = time;
        }
    }

    void Update()
    {
        if (lockState == LockState.none && time_cycle > 0)
        {
            time_now += Time.deltaTime / time_cycle;
            if (time_now >= 1f) time_now -= 1f;
        }
        myAnim.SetFloat("time", time_now);
    }
}
