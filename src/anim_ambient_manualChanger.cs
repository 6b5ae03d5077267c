/*
 * Every frame, pushes the inspector-set lock state and time into the referenced anim_ambient.
 */
using UnityEngine;

public class anim_ambient_manualChanger : MonoBehaviour {

    public anim_ambient animAmbient;
    public anim_ambient.LockState state;
    public float time;

    void Update()
    {
        animAmbient.Set_LockState(state, time);
    }

}
