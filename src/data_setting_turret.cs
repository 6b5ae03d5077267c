using UnityEngine;

/// <summary>
/// One turret slot: the rank that unlocks it and how often it fires.
/// </summary>
[System.Serializable]
public class data_setting_turret
{
    public Sprite icon;
    public int need_rank;
    /// <summary>
    /// Seconds between volleys.
    /// </summary>
    public float attack_term;
    /// <summary>
    /// Extra hits in a volley, so a volley is attack_split + 1 hits.
    /// </summary>
    public int attack_split;
}
