// Stand-in for the Unity engine: UnityEngine.UI widgets and CanvasGroup, holders of the values set.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Select does nothing in this stub, while Unity makes this the selected object of the
        /// current EventSystem.
        /// </summary>
        public void Select() { }
    }

    /// A click runs onClick while interactable.
    public class Button : Selectable, EventSystems.IPointerClickHandler
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public virtual void OnPointerClick(EventSystems.PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        float _min, _max = 1f, _value;
        public float minValue { get => _min; set { _min = value; this.value = _value; } }
        public float maxValue { get => _max; set { _max = value; this.value = _value; } }
        /// Kept within [minValue, maxValue].
        public float value { get => _value; set => _value = Mathf.Clamp(value, Mathf.Min(_min, _max), Mathf.Max(_min, _max)); }
        public float normalizedValue => _max == _min ? 0f : Mathf.Clamp01((_value - _min) / (_max - _min));
    }

    public class InputField : Selectable
    {
        public string text = "";
        public void ActivateInputField() { }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
    }

    public class Outline : MonoBehaviour
    {
    }
}
