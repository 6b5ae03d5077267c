using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Button wrapper: a click raises OnClick while interactable. A Button on the same GameObject, if
/// any, follows interactable for its look.
/// </summary>
public class ui_button : MonoBehaviour, IPointerClickHandler
{
    public UnityEvent OnClick = new UnityEvent();

    bool _interactable = true;
    public bool interactable
    {
        get { return _interactable; }
        set
        {
            _interactable = value;
            var button = GetComponent<Button>();
            if (button != null)
            {
                button.interactable = value;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!interactable) return;
        OnClick.Invoke();
    }
}
