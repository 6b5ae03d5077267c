/*
 * Setup loads every sprite from one Resources folder; lookups then return the first sprite whose
 * name matches exactly, or null if none matches or Setup has not run.
 */
using UnityEngine;

[System.Serializable]
public class GarlicPortraitSpriteHolder : ScriptableObject
{
    public Sprite[] portraits;

    public void Setup()
    {
        portraits = Resources.LoadAll<Sprite>("icon/npc/big");
    }

    public Sprite getPortraitSprite(string portraitName)
    {
        if (portraits == null)
            return null;

        foreach (var p in portraits)
            if (p.name == portraitName)
                return p;

        return null;
    }
}
