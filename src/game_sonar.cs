/*
 * Pings the sonar on a timer while it is active; each ping plays a sound if the setting allows and
 * calls the static Refresh_Sonar listeners.
 */
using System;

using UnityEngine;

public class game_sonar : MonoBehaviour
{
    public static System.Action Refresh_Sonar;

    public float time_sonar = 4;
    float time_sonar_now;

    private bool _isActive;
    public bool isActive
    {
        get
        {
            // Both the local flag and the player's sonar status must be on.
            return _isActive && player.ins.status.sonar_enabled;
        }
        set
        {
            _isActive = value;
        }
    }

    void Awake()
    {
        time_sonar_now = time_sonar;
    }

    void Update()
    {
        if (!player.isLoaded)
        {
            return;
        }

        if (!isActive)
        {
            return;
        }

        if (time_sonar_now <= 0)
        {
            if (addon.ins.setting.sound_sonar)
            {
                sound.ins.Play_Sfx("sfx_sonar");
            }

            if (Refresh_Sonar != null)
            {
                Refresh_Sonar.Invoke();
            }

            // The first ping comes after time_sonar seconds, and later pings repeat every 5
            // seconds.
            time_sonar_now = 5;
        }

        time_sonar_now -= Time.deltaTime;
    }
}
