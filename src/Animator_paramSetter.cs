/*
 * Wraps an Animator so bool, int and float parameters are written at the end of the frame, and
 * keeps the last value set for each name. Each Set_ method starts a one-shot coroutine for the
 * write and records the value in the matching dictionary. On every enable, Enabler replays all
 * recorded values at the end of that frame, so the Animator gets back the newest value of each
 * parameter.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Animator_paramSetter : MonoBehaviour
{
	/// <summary>
	/// Filled lazily by myAnim; RequireComponent keeps an Animator on the same object for
	/// GetComponent to find.
	/// </summary>
	private Animator _myAnim;
    /// <summary>
    /// One entry per parameter name, overwritten on each call, so after Set_bool("a", true) then
    /// Set_bool("a", false) only false is replayed.
    /// </summary>
    private Dictionary<string, bool> dic_bool = new Dictionary<string, bool>();
    private Dictionary<string, int> dic_int = new Dictionary<string, int>();
    private Dictionary<string, float> dic_float = new Dictionary<string, float>();

	Animator myAnim
	{
		get
		{
			if (_myAnim == null)
			{
				_myAnim = GetComponent<Animator>();
			}
			return _myAnim;
		}
	}

    void OnEnable()
    {
        StartCoroutine(Enabler());
    }

    IEnumerator Enabler()
    {
        yield return new WaitForEndOfFrame();

        // Replays bools, then floats, then ints; an empty dictionary skips its group.
        if (dic_bool.Count > 0)
        {
            foreach (var pair in dic_bool)
            {
                myAnim.SetBool(pair.Key, pair.Value);
            }
        }

        if (dic_float.Count > 0)
        {
            foreach (var pair in dic_float)
            {
                myAnim.SetFloat(pair.Key, pair.Value);
            }
        }

        if (dic_int.Count > 0)
        {
            foreach (var pair in dic_int)
            {
                myAnim.SetInteger(pair.Key, pair.Value);
            }
        }
    }

    public void Set_bool(string key, bool b)
    {
        // The Animator write waits for the end of the frame, while the dictionary is updated right
        // away.
        StartCoroutine(Anim_Set_bool(key, b));

        if (dic_bool.ContainsKey(key))
        {
            dic_bool[key] = b;
        }
        else
        {
            dic_bool.Add(key, b);
        }
    }

    IEnumerator Anim_Set_bool(string key, bool b)
    {
        yield return new WaitForEndOfFrame();

        myAnim.SetBool(key, b);
    }

    public void Set_int(string key, int i)
    {
        StartCoroutine(Anim_Set_int(key, i));

        if (dic_int.ContainsKey(key))
        {
            dic_int[key] = i;
        }
        else
        {
            dic_int.Add(key, i);
        }
    }

    IEnumerator Anim_Set_int(string key, int i)
    {
        yield return new WaitForEndOfFrame();

        myAnim.SetInteger(key, i);
    }

    public void Set_float(string key, float f)
    {
        StartCoroutine(Anim_Set_float(key, f));

        if (dic_float.ContainsKey(key))
        {
            dic_float[key] = f;
        }
        else
        {
            dic_float.Add(key, f);
        }
    }

    IEnumerator Anim_Set_float(string key, float f)
    {
        yield return new WaitForEndOfFrame();

        myAnim.SetFloat(key, f);
    }
}
