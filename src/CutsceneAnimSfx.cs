/*
 * Plays a given clip through the assigned audioPlayer's Play_sfx method.
 */
using UnityEngine;

public class CutsceneAnimSfx : MonoBehaviour
{
    public GarlicCutsceneAudioPlayer audioPlayer;
    public void Play_Sfx_Clip(AudioClip clip)
    {
        audioPlayer.Play_sfx(clip);
    }
}
