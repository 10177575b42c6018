// Stand-in for the Unity engine UI (UnityEngine.UI): buttons, toggles, sliders and scrollbars driven by pointer events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color disabledColor;

        public static ColorBlock defaultColorBlock => new ColorBlock { disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) };
    }

    public class Selectable : UIBehaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

        public virtual bool IsInteractable() => interactable;

        protected bool Usable() => isActiveAndEnabled && IsInteractable();
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Usable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler, IShown
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn { get => m_IsOn; set => Set(value); }

        public ToggleGroup group { get => m_Group; set => SetGroup(value, true); }

        void SetGroup(ToggleGroup newGroup, bool keep)
        {
            if (m_Group != null) m_Group.toggles.Remove(this);
            if (keep) m_Group = newGroup;
            if (newGroup != null && isActiveAndEnabled)
            {
                if (!newGroup.toggles.Contains(this)) newGroup.toggles.Add(this);
                if (isOn) newGroup.NotifyToggleOn(this);
            }
        }

        protected override void OnEnable() { base.OnEnable(); SetGroup(m_Group, false); }
        protected override void OnDisable() { SetGroup(null, false); base.OnDisable(); }

        void Set(bool value)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
            onValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (Usable()) isOn = !isOn;
        }

        public string Shows() => Graphic.Drawn(this) ? (m_IsOn ? "[x]" : "[ ]") : null;
    }

    public class ToggleGroup : UIBehaviour
    {
        [field: SerializeField] public bool allowSwitchOff { get; set; }

        internal readonly List<Toggle> toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in toggles.ToArray())
            {
                if (t == toggle) continue;
                t.isOn = false;
            }
        }

        protected override void Start()
        {
            base.Start();
            if (!allowSwitchOff && !AnyTogglesOn() && toggles.Count != 0) toggles[0].isOn = true;
        }

        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
    }

    public class Slider : Selectable, IDragHandler, IShown
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value, m_MinValue, m_MaxValue = 1f;

        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }

        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                float v = Math.Clamp(value, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue
        {
            get => maxValue == minValue ? 0f : (value - minValue) / (maxValue - minValue);
            set => this.value = minValue + value * (maxValue - minValue);
        }

        // A drag across the slider's width moves it from one end to the other (100 units when it has no width).
        public void OnDrag(PointerEventData eventData)
        {
            if (!Usable()) return;
            var rt = transform as RectTransform;
            float w = rt != null && rt.rect.width > 0 ? rt.rect.width : 100f;
            // The slider moves by the pointer's horizontal delta here, whatever the slider's
            // direction, while Unity sets the value from where the pointer lies along the slider.
            normalizedValue += eventData.delta.x / w;
        }

        public string Shows() => Graphic.Drawn(this) ? value.ToString("0.###", CultureInfo.InvariantCulture) : null;
    }

    /// <summary>
    /// This stub handles no pointer events, so the value changes only when set in code, while
    /// Unity's Scrollbar also moves when clicked or dragged.
    /// </summary>
    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;

        [field: SerializeField] public int numberOfSteps { get; set; }

        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get
            {
                if (numberOfSteps > 1) return (float)Math.Round(m_Value * (numberOfSteps - 1)) / (numberOfSteps - 1);
                return m_Value;
            }
            set
            {
                float old = this.value;
                m_Value = Math.Clamp(value, 0f, 1f);
                if (this.value != old) onValueChanged.Invoke(this.value);
            }
        }
    }
}
