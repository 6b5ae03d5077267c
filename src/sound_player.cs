/*
 * Plays a sound effect by clip name, from the stored sfx or a clip passed in.
 */
using UnityEngine;

public class sound_player : MonoBehaviour
{
    public AudioClip sfx;

    public void Play_Sfx()
    {
        sound.ins.Play_Sfx(sfx.name);
    }

    public void Play_Sfx_Clip(AudioClip sfx)
    {
        sound.ins.Play_Sfx(sfx.name);
    }
}
