/*
 * A base window whose Close hides this object and reactivates win_parent when one is assigned.
 */
using UnityEngine;

public class ui_win_base : MonoBehaviour
{
    public GameObject win_parent;

    public void Close()
    {
        if (win_parent != null)
        {
            win_parent.SetActive(true);
        }

        gameObject.SetActive(false);
    }
}
