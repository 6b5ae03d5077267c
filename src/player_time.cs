/*
 * Tracks a player's in-game elapsed time and the wall-clock time of the last save, and stores both
 * in the player's JSON when the save and load events fire. Once the player is loaded, each frame
 * adds scaled frame time to passed and raises the Sec event for each whole second built up. Saving
 * keeps saved from going backward when the device clock is set earlier.
 */
using UnityEngine;
using UnityEngine.Events;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class player_time : MonoBehaviour 
{
    private float sec;
    private float realtime_saved;
    #region /
    #region ===== [ Fields ] =====
    public ObscuredDouble passed
    {
        get;
        protected set; 
    }

    public ObscuredDouble saved
    {
        get;
        protected set;
    }

    public ObscuredDouble loaded
    {
        get;
        protected set;
    }

    /// <summary>
    /// Local wall-clock seconds since a fixed reference moment.
    /// </summary>
    public double dateTime_now
    {
        get
        {
            double seconds = DateTime.Now.Subtract(new DateTime(2016, 07, 01)).TotalSeconds;
            if (seconds < 0) seconds = 0; //If the phone's date is set before 2016 - 0
            return seconds;
        }
    }
    #endregion

    #region ===== [ Methods ] =====
    private void Load()
    {
        // Defaults apply when keys are absent: passed starts at 0 and saved at the current clock.
        passed = 0;
        if (player.ins.json["time"]["passed"] != null)
            passed = player.ins.json["time"]["passed"].AsDouble;

        saved = dateTime_now;
        if (player.ins.json["time"]["saved"] != null)
            saved = player.ins.json["time"]["saved"].AsDouble;
    }

    private void Save() 
    {
        // Clock moved back below the last save: saved is not lowered, it only grows by seconds
        // since the last save of this session (or since startup).
        if (dateTime_now > saved)
        {
            saved = dateTime_now;
        }
        else
        {
            saved += Time.realtimeSinceStartup - realtime_saved;
        }
        // Resets the realtime mark so the next fallback adds only the time since this save.
        realtime_saved = Time.realtimeSinceStartup;

        player.ins.json["time"]["passed"].AsDouble = passed;
        player.ins.json["time"]["saved"].AsDouble = saved;
    }

    private void Update_time()
	{
        // Frame time is scaled by the global multiplier and, while haste is on, by haste's current
        // multiplier.
        float delta = Time.deltaTime * godmod.ins.time_mult;
        if (player.ins.skill.dic[data.ins.skill.haste].isOn)
            delta *= player.ins.skill.Get_mult_now(data.ins.skill.haste);

        if (double.MaxValue - passed < delta) //If overflow
            passed = double.MaxValue;
        else
            passed += delta;     

		sec += delta;
		if (sec >= 1) 
		{
			// Subtracting keeps the fractional remainder, so 0.7 + 0.5 leaves 0.2. At most one Sec
			// event fires per frame, even when delta exceeds a second.
			sec--; //1sec
			Refresher.Sec.Invoke();
		}
	}
    #endregion

    #region ===== [ UNITY ] =====
    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    void Update()
    {
        // Frames before the player is loaded add no time.
        if (player.isLoaded == false) return; 
		Update_time();
    }
    #endregion
    #endregion
}
