// Stand-in for Unity's uGUI widgets, events, pointer handlers and vertical layout. Nothing is drawn;
// the host taps a button through onClick.Invoke() and sends pointer events to the IPointer* handlers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [Serializable]
        public class SavedCall { public Object target; public string method; }
        List<UnityAction> calls = new List<UnityAction>();
        [SerializeField] List<SavedCall> saved = new List<SavedCall>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        /// <summary>The host's part, not Unity's: a call saved with a scene or prefab, as the inspector
        /// sets it; Instantiate points it at the copy's object.</summary>
        public void AddSaved(UnityAction call) { saved.Add(new SavedCall { target = (Object)call.Target, method = call.Method.Name }); }
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
            foreach (SavedCall call in saved.ToArray())
                Engine.Call(call.target, call.method, null, false);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    /// <summary>Places its active children one under another, spacing apart, from its top.</summary>
    public class VerticalLayoutGroup : MonoBehaviour
    {
        public float spacing;

        void LateUpdate()
        {
            int i = 0;
            foreach (RectTransform child in transform.children)
                if (child.gameObject.activeSelf)
                    child.anchoredPosition = new Vector2(0, -spacing * i++);
        }
    }
}
