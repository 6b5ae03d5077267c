/*
 * Attatch parents this object to attatch_target, then zeroes its local position so it sits on the
 * target's origin.
 */
using UnityEngine;

public class Cutscene_05_Core_Attatched : MonoBehaviour
{
    public Transform attatch_target;
    bool attatched;
    public void Attatch()
    {
        attatched = true;
        transform.SetParent(attatch_target);
        transform.localPosition = Vector3.zero;
    }

    void Update()
    {
    }
}
