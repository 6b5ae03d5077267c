/*
 * Opens the win_skinrank window when this place is clicked.
 */
using UnityEngine;

public class prefab_place_harbor_003 : MonoBehaviour
{
    public void OnClick()
    {
        ui.ins.window.Open("win_skinrank");
    }

}
