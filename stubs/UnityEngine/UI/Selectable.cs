// Stand-in for UnityEngine.UI Selectable controls (Button, Toggle, Slider, Scrollbar, InputField, Dropdown): stored values with Unity's clamping; no input handling of their own.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }

    /// <summary>
    /// Unity's Button has an onClick event and a click handler; this stub's Button has neither.
    /// </summary>
    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public string Describe()
        {
            return m_IsOn ? "on" : "off";
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;

        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; Set(m_Value); }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; Set(m_Value); }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (v == m_Value) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }

        public string Describe()
        {
            return Graphic.Number(m_Value) + "/" + Graphic.Number(m_MinValue) + ".." + Graphic.Number(m_MaxValue);
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Value;

        public float value
        {
            get { return m_Value; }
            // Unity's Scrollbar also raises onValueChanged when the value changes; this stub has
            // no such event.
            set { m_Value = Mathf.Clamp01(value); }
        }

        public string Describe()
        {
            return Graphic.Number(m_Value);
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private Text m_TextComponent;

        // The typed text shows in textComponent too.
        public string text
        {
            get { return m_Text; }
            // Unlike Unity, no character limit or content type is applied and no onValueChanged is
            // raised.
            set { m_Text = value ?? ""; if (m_TextComponent != null) m_TextComponent.text = m_Text; }
        }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set { m_TextComponent = value; }
        }

        public string Describe()
        {
            return m_Text;
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }
        }

        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value; }
        }

        public int value
        {
            get { return m_Value; }
            // With no options the value is stored as given, whereas Unity ignores it. Unity also
            // raises onValueChanged, which this stub lacks.
            set { m_Value = m_Options.Count > 0 ? Mathf.Clamp(value, 0, m_Options.Count - 1) : value; }
        }

        public string Describe()
        {
            if (m_Value >= 0 && m_Value < m_Options.Count) return m_Value + " (" + m_Options[m_Value].text + ")";
            return m_Value.ToString();
        }
    }
}
