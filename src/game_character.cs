/*
 * Tracks a timed rampage level and the auto-fight toggle; the rampage level and timer are cleared
 * on each Refresher.Initiate and counted down in Update.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class game_character : MonoBehaviour
{
    void Awake()
    {
        Refresher.Initiate.AddListener(Refresher_Init);
    }

    void Refresher_Init()
    {
        rampage_lv = 0;
        rampage_time = 0;
    }

    public ObscuredInt rampage_lv { get; private set; }
    public ObscuredFloat rampage_time { get; private set; }

    public const float RAMPAGE_TIME = 180;

    public void Add_rampage()
    {
        // Below the configured rank, calls do nothing.
        if ((int)player.ins.character.base_rank < (int)data.ins.setting.rampage_need_rank)
        {
            return;
        }

        // Each call adds one level, capped at rampage_maxLv, and restarts the full 180-second
        // timer.
        rampage_lv++;
        int max = player.ins.status.rampage_maxLv;
        if (rampage_lv > max)
        {
            rampage_lv = max;
        }
        rampage_time = RAMPAGE_TIME;
    }

    void Update()
    {
        if (!player.isLoaded)
        {
            return;
        }

        if (rampage_lv > 0)
        {
            rampage_time -= Time.deltaTime;

            // When the timer runs out, the whole level drops to zero at once rather than one step
            // at a time.
            if (rampage_time <= 0)
            {
                rampage_lv = 0;
                rampage_time = 0;
            }
        }
    }

    public bool autofight;

    public bool autofight_enabled
    {
        get
        {
            // Auto fight unlocks at auto mastery level 6.
            return (int)player.ins.mastery.dic["mastery_auto"] >= 6;
        }
    }

    public void Set_autofight(bool on)
    {
        // The UI refresh fires only on a real change that the mastery allows.
        if (autofight == on)
        {
            return;
        }

        if (!autofight_enabled)
        {
            return;
        }

        autofight = on;
        Refresher.UI.Invoke();
    }
}
