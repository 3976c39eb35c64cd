// Stand-in for Unity's UI and event classes that src/ calls: Text, Button and its onClick event.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() => listeners.ToList().ForEach(l => l());
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Only holds the string; nothing is drawn, unlike Unity's Text.
    /// </summary>
    public class Text : Component
    {
        public string text = "";
        public HorizontalWrapMode horizontalOverflow;
    }

    public class Button : Component
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
