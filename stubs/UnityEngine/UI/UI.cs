// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): not Unity, only what the game's scripts use.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in new List<UnityAction>(listeners)) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1f;
        float current;
        /// <summary>Clamped to [minValue, maxValue] when set.</summary>
        public float value { get { return current; } set { current = value < minValue ? minValue : value > maxValue ? maxValue : value; } }
    }

    public class Scrollbar : Behaviour { public float value; }

    /// <summary>A click on the button invokes onClick.</summary>
    public class Button : Behaviour, IPointerClickHandler
    {
        [System.Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Invokes onClick with no check, while Unity's Button ignores clicks when it is inactive,
        /// disabled or not interactable, and ignores clicks that are not left clicks.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { onClick.Invoke(); }
    }
}
