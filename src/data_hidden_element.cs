/*
 * Asset holding a hidden entry's fish, group, rank and map position.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_hidden_element : ScriptableObject {
    public const string PREFIX = "hidden_";
    /// <summary>
    /// Removes every occurrence of the prefix, not only the leading one.
    /// </summary>
    public string name_withoutPrefix {  get { return name.Replace(PREFIX, string.Empty); } } 



    public data_fish_element  fish;

    public data_hidden_group group;

    public ObscuredInt        rank;
    public ObscuredVector2    position;

}
