/*
 * Starts the assigned AudioSource playing when Play_Audio is called.
 */
using UnityEngine;

public class cutscene_03_bgm : MonoBehaviour
{
    public AudioSource audiosource;
    public void Play_Audio()
    {
        this.audiosource.Play();
    }

}
