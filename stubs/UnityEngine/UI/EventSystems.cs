// Stand-in for Unity's event system (UnityEngine.EventSystems): not Unity. The host delivers pointer events.
namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position; }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>World taps are never over a UI object here.</summary>
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public bool IsPointerOverGameObject() { return false; }
    }
}
