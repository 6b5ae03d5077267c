using UnityEngine;

/// <summary>
/// One farm part (Resources/SO/farm/farm_*): its kind and the gold (main) or exp (dock) bonus it
/// adds once built.
/// </summary>
[System.Serializable]
public class data_farm_element : ScriptableObject
{
    public data_farm.Type type;
    public Sprite icon;
    public float stat;
}
