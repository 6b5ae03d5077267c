using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Button wrapper: a click raises OnClick while interactable. It is the object's Button, so what
/// looks for the Button (ui_global_tab, BlockOnClickInTesterMode) finds it.
/// </summary>
public class ui_button : Button
{
    public UnityEvent OnClick = new UnityEvent();

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (!interactable) return;
        OnClick.Invoke();
    }
}
