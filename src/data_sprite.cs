/*
 * Indexes a serialized list of sprites by name. Set_Dic must run before dic is read. For duplicate
 * names, the first sprite is kept.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class data_sprite {
    public List<Sprite> list;
    public Dictionary<string, Sprite> dic { get; private set; }
    public void Set_Dic()
    {
        dic = new Dictionary<string, Sprite>();
        foreach (Sprite sprite in list)
        {
            if (!dic.ContainsKey(sprite.name))
            {
                dic.Add(sprite.name, sprite);
            }
        }
    }

}
