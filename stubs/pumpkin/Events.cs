// Stand-in for uniSWF, the Flash renderer (not rebuilt): its events.
using System;
using System.Collections.Generic;

namespace pumpkin.events
{
    public class CEvent
    {
        public readonly string type;
        public object currentTarget;
        public CEvent(string type) { this.type = type; }
    }

    public class MouseEvent : CEvent
    {
        public const string CLICK = "click", MOUSE_ENTER = "mouseEnter", MOUSE_LEAVE = "mouseLeave";
        public MouseEvent(string type) : base(type) { }
    }

    public class FocusEvent : CEvent
    {
        public const string FOCUS_IN = "focusIn", FOCUS_OUT = "focusOut";
        public FocusEvent(string type) : base(type) { }
    }

    public class EventDispatcher
    {
        public readonly List<(string type, Action<CEvent> listener)> listeners = new List<(string, Action<CEvent>)>();

        public void addEventListener(string type, Action<CEvent> listener) => listeners.Add((type, listener));

        public void dispatchEvent(CEvent e)
        {
            e.currentTarget = this;
            foreach (var l in listeners.ToArray())
                if (l.type == e.type) l.listener(e);
        }
    }
}
