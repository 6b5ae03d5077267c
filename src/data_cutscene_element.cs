/*
 * Cutscene asset whose prefab is loaded from Prefab/cutscene under a Resources folder by its asset
 * name, on every access.
 */
using UnityEngine;
using System;

[System.Serializable]
public class data_cutscene_element : ScriptableObject
{
    public GameObject prefab
    {
        get
        {
            return Resources.Load( string.Format("Prefab/cutscene/{0}",name), typeof( GameObject ) ) as GameObject;
        }
    }
    public string name_withoutPrefix
    {
        get
        {
            return name.Replace("cutscene_", string.Empty);
        }
    }
}
