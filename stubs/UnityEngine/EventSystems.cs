// Stand-in for the Unity engine: UnityEngine.EventSystems (no raycasting; pointer handlers are called directly).
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// The last enabled EventSystem, as in Unity; null while the scene has none.
        public static EventSystem current { get; private set; }
        public int pixelDragThreshold = 10;
        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public int pointerId = -1;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
