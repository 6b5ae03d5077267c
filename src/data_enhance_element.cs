/*
 * Enhancement asset with an icon, a sort order read by data_enhance, an upgrade manager, and its
 * name without "enhance_".
 */
using UnityEngine;

[System.Serializable]
public class data_enhance_element : ScriptableObject
{
    public string info_editorOnly;
    public Sprite icon;
    public int order;
    public UpgradeManager upgrade_manager;

    public string name_withoutPrefix
    {
        get
        {
            return name.Replace( "enhance_", string.Empty );
        }
    }
}
