/*
 * Clicking opens the assigned tutorial through the popup manager, by its name.
 */
using UnityEngine;

public class ui_tutorial : MonoBehaviour
{
    public data_tutorial_element tutorial;

    public void OnClick()
    {
        ui.ins.popup.Add_tutorial(tutorial.name);
    }
}
