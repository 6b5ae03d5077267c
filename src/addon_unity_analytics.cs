/*
 * Sends a Unity Analytics custom event when the player reaches a rank, carrying elapsed play time
 * and the character's base level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
public class addon_unity_analytics : MonoBehaviour
{
    public addon_unity_analytics()
    {

    }
    public  void LogRank(int rank_achieved)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["play_time"] = player.ins.time.passed;
        dict["level"]=player.ins.character.base_lv;
        // Each rank gets its own event name; for rank 3 the name is Rank_3_reached.
        string rank_label = "Rank_" + rank_achieved + "_reached";
        Analytics.CustomEvent(rank_label,dict);
    }
}
