using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one-shot effects on sfx and looping or one-off clips on named channels, one AudioSource a
/// channel. Clips are looked up by name under Resources/Sound and cached.
/// </summary>
public class sound : MonoBehaviour
{
    public static sound ins;

    public enum group_type { bgm, sfx, ambient }

    /// <summary>
    /// Every one-shot goes through this source, so the cutscene can fade all effects by its volume.
    /// </summary>
    public AudioSource sfx;

    Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    Dictionary<string, AudioSource> channels = new Dictionary<string, AudioSource>();
    Dictionary<string, group_type> channel_groups = new Dictionary<string, group_type>();

    void Awake()
    {
        if (ins == null) ins = this;
        else Destroy(this);
    }

    /// <summary>
    /// Channel volumes follow the settings every frame, so a slider or the mute toggle applies to
    /// sounds already playing.
    /// </summary>
    void Update()
    {
        foreach (var pair in channels)
        {
            pair.Value.volume = Get_volume(channel_groups[pair.Key]);
        }
    }

    float Get_volume(group_type group)
    {
        if (addon.ins.setting.mute) return 0f;
        return addon.ins.setting.Get_volume(group);
    }

    /// <summary>
    /// A name with no clip gives null, and nothing plays.
    /// </summary>
    AudioClip Get_Clip(string clip_name)
    {
        AudioClip clip;
        if (!clips.TryGetValue(clip_name, out clip))
        {
            clip = Resources.Load<AudioClip>("Sound/" + clip_name);
            clips.Add(clip_name, clip);
        }
        return clip;
    }

    public void Play_Sfx(string clip_name)
    {
        Play_Sfx(Get_Clip(clip_name));
    }

    /// <summary>
    /// The sfx group volume scales the shot, leaving sfx.volume to the cutscene fades.
    /// </summary>
    public void Play_Sfx(AudioClip clip)
    {
        if (clip == null) return;
        if (addon.ins.setting.mute) return;
        sfx.PlayOneShot(clip, addon.ins.setting.Get_volume(group_type.sfx));
    }

    public void Play_Channel(string chan, string clip_name, bool loop)
    {
        Play_Channel(chan, clip_name, loop, group_type.sfx);
    }

    /// <summary>
    /// Restarts the channel with the new clip, so a channel never plays two clips at once.
    /// </summary>
    public void Play_Channel(string chan, string clip_name, bool loop, group_type group)
    {
        AudioSource src = Get_Channel(chan);
        channel_groups[chan] = group;

        src.Stop();
        src.loop = loop;
        src.clip = Get_Clip(clip_name);
        src.volume = Get_volume(group);
        src.Play();
    }

    /// <summary>
    /// Cheap to call every frame: an unknown or stopped channel is left as it is.
    /// </summary>
    public void Stop_Channel(string chan)
    {
        AudioSource src;
        if (channels.TryGetValue(chan, out src))
        {
            src.Stop();
        }
    }

    AudioSource Get_Channel(string chan)
    {
        if (!channels.ContainsKey(chan))
        {
            GameObject go = new GameObject("channel_" + chan);
            // Parented here so each channel is destroyed along with this object.
            go.transform.SetParent(transform);
            channels.Add(chan, go.AddComponent<AudioSource>());
        }
        return channels[chan];
    }
}
