/*
 * Serializable entry for something unlocked at a rank: a type tag plus an object reference, a
 * turret number or neither, and an icon. Each constructor fills only its own fields and leaves the
 * rest at defaults, such as a null obj or a turret_no of 0.
 */
using UnityEngine;
using System;
using SimpleJSON_Ex;

[System.Serializable]
public class RankUnlockObject
{
	public enum Type
    {
		Place,
		Turret,
		Skill,
		Currency,
        
        Manual,
    }

    public Type type;

	public UnityEngine.Object obj;

	/// <summary>
	/// Ties turret_no's inspector display to a type of Turret.
	/// </summary>
	[ConditionalEnumShow("type", Type.Turret)]
	public int turret_no;
    public Sprite icon;

	public RankUnlockObject(Type type, UnityEngine.Object obj, Sprite icon)
    {
        this.type = type;
		this.obj = obj;
        this.icon = icon;
    }

    public RankUnlockObject(Type type, int turret_no, Sprite icon)
    {
        this.type = type;
        this.turret_no = turret_no;
        this.icon = icon;
    }

	public RankUnlockObject(Type type, Sprite icon)
	{
		this.type = type;
		this.icon = icon;
	}
}
