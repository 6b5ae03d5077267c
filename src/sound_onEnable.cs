/*
 * Plays its clip's sound effect by name whenever the object is enabled.
 */
using UnityEngine;

public class sound_onEnable : MonoBehaviour
{
    public AudioClip clip;

    void OnEnable()
    {
        sound.ins.Play_Sfx(clip.name);
    }
}
