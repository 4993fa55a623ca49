// Stand-in for the Unity engine: the UI components keep their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Texture texture;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Scrollbar : Behaviour
    {
        float value = 0.2f;
        // Stays within 0..1.
        public float size { get => value; set => this.value = Mathf.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) => calls.ForEach(c => c(arg0));
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; internal set; }
    }

    public enum EventTriggerType { PointerDown, PointerUp, Drag }

    // Passes the pointer's press, drag and release on an image to the listeners hooked to it.
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        internal void Execute(EventTriggerType id, BaseEventData data) =>
            triggers.FindAll(e => e.eventID == id).ForEach(e => e.callback.Invoke(data));
    }
}

// Named by the game's files only.
namespace UnityEngine.SceneManagement { internal static class SceneManager { } }
namespace UnityEngine.SocialPlatforms { internal static class Social { } }
