/*
 * Plays cutscene audio by clip name: one-shot clips go through the shared audioSource, while
 * looped clips each get their own AudioSource on a child object. The child object is created on
 * first use and keyed by the clip's name. Clips are looked up in a dictionary built from
 * audioClips at Start, or rebuilt from a Resources folder by initAudioNames. Fade coroutines ramp
 * a source's volume linearly over three seconds, and fadeOutAll applies the fade-out to every loop
 * channel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GarlicCutsceneAudioPlayer : MonoBehaviour {

    public string audioSourcePath;
    public AudioClip[] audioClips;
    public AudioSource audioSource;

    /// <summary>
    /// Looped clips use their clip name as the channel name, so replaying the same looped clip
    /// reuses and restarts its existing source.
    /// </summary>
    Dictionary<string, AudioSource> audioLoopChannels;
    /// <summary>
    /// Keyed by clip name; duplicate names make Add throw, and looking up an unknown name throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<string, AudioClip> audioClipDict;

    void Start() {
        audioLoopChannels = new Dictionary<string, AudioSource>();
        setupAudioDict();
    }

    public void Play(AudioClip clip, bool loop, bool fadeIn) {

        if (!loop) {
            audioSource.PlayOneShot(clip);

            if (fadeIn) {
                // The fade changes the shared source's volume, so it affects every sound on that
                // source, not only this clip.
                StartCoroutine(audioSourceFadeIn(audioSource));
            }
        }
        else {
            AudioSource source = Play_Channel(clip.name, clip.name, true);

            if(fadeIn) {
                StartCoroutine(audioSourceFadeIn(source));
            }

        }
    }

    IEnumerator audioSourceFadeIn(AudioSource audioSource) {
        audioSource.volume = 0f;

        float duration = 3f;
        float timeElapsed = 0f;
        float percentage;
        while (timeElapsed < duration) {
            percentage = timeElapsed / duration;
            // Volume rises linearly, e.g. 0.5 after 1.5 of the 3 seconds; the loop can end just
            // short of 1, hence the final assignment.
            audioSource.volume = percentage;

            timeElapsed += Time.deltaTime;
            yield return null;
        }
        audioSource.volume = 1f;
    }

    IEnumerator audioSourceFadeOut(AudioSource audioSource) {
        audioSource.volume = 1f;

        float duration = 3f;
        float timeElapsed = 0f;
        float percentage;
        while (timeElapsed < duration) {
            percentage = timeElapsed / duration;
            audioSource.volume = 1f - percentage;

            timeElapsed += Time.deltaTime;
            yield return null;
        }
        audioSource.volume = 0f;
    }

    public void Play_sfx(AudioClip clip) {
        Play(clip, false, false);
    }

    public void Play(string clipName, bool loop = false, bool fadeIn = false) {
        Play(audioClipDict[clipName], loop, fadeIn);
    }

    public AudioSource Play_Channel(string chan, string clip_name, bool loop) {
        AudioSource src = Get_Channel(chan);
        AudioClip clip = audioClipDict[clip_name];

        src.loop = loop;
        // Stopping before swapping the clip makes the channel restart from the beginning.
        src.Stop();
        src.clip = clip;
        // A fade-out leaves the channel at zero volume, so a replay starts it audible again.
        src.volume = 1f;
        src.Play();

        return src;
    }



    public void initAudioNames(string path) {
        audioClips = Resources.LoadAll<AudioClip>(path);
        setupAudioDict();
    }

    private AudioSource Get_Channel(string chan) {
        if (!audioLoopChannels.ContainsKey(chan)) {
            GameObject go = new GameObject("channel_" + chan);
            go.AddComponent(typeof(AudioSource));
            // Parenting keeps the channel objects under this player in the hierarchy.
            go.transform.SetParent(transform);
            audioLoopChannels.Add(chan, go.GetComponent<AudioSource>());
        }

        return audioLoopChannels[chan];
    }

    public void fadeOutAll() {
        // Only loop channels fade; the sources keep playing at zero volume until replayed through
        // Play_Channel.
        foreach (var audioSource in audioLoopChannels.Values) {
            StartCoroutine(audioSourceFadeOut(audioSource));
        }
    }

    private void setupAudioDict() {
        audioClipDict = new Dictionary<string, AudioClip>();

        foreach (AudioClip clip in audioClips) {
            audioClipDict.Add(clip.name, clip);
        }
    }
}
