using UnityEngine;

/// <summary>
/// A ui_button with an on/off look (an open tab, a claimed reward), kept apart from whether it can
/// be clicked.
/// </summary>
public class ui_button_selectable : ui_button
{
    public GameObject obj_selected;

    bool _selected;
    public bool selected
    {
        get { return _selected; }
        set
        {
            _selected = value;
            obj_selected.SetActive(value);
        }
    }
}
