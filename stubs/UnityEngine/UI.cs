// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events: images, texts, buttons, sliders, selection, drags, events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }
        void Awake() { current = this; }
        /// <summary>
        /// This only stores the object, while Unity also sends deselect and select events to the
        /// old and new selection.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
    }

    public struct Navigation
    {
        public enum Mode { None, Explicit }
        public Mode mode { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public Navigation navigation;
        public ColorBlock colors;
        public void Select() { if (EventSystems.EventSystem.current) EventSystems.EventSystem.current.SetSelectedGameObject(gameObject); }
        public virtual void OnSelect(EventSystems.BaseEventData eventData) { }
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        /// <summary>
        /// This is a plain field here, while Unity clamps the value to the slider's range and fires
        /// onValueChanged when it changes.
        /// </summary>
        public float value;
    }
}
