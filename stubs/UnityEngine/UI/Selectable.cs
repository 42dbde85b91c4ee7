// Stand-in for UnityEngine.UI.Selectable, Button, Slider and Toggle: their values, and Button's onClick
// event for real (no pointer input reaches them; the code or the host calls them).
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float m_Value;
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}
