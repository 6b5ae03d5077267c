/*
 * On Awake, switches on each object in one list and off each in the other, skipping null lists and
 * null entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class GarlicCutsceneUIEnabler : MonoBehaviour
{
    public List<GameObject> enabledOnAwake;
    public List<GameObject> disabledOnAwake;

    void Awake()
    {
        GOListSetActive(enabledOnAwake, true);
        // Runs after the enable pass, so an object in both lists ends up inactive.
        GOListSetActive(disabledOnAwake, false);
    }

    void GOListSetActive(List<GameObject> targets, bool active)
    {
        if (null == targets)
            return;

        foreach (var d in targets)
            if (null != d)
                d.SetActive(active);
    }
}
