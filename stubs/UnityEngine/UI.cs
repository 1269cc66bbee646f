// Stand-in for Unity's UI components (UnityEngine.UI, UIBehaviour): data-only, nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

        /// <summary>
        /// Does nothing, unlike Unity, which resizes the RectTransform to the sprite's native size.
        /// </summary>
        public virtual void SetNativeSize() { }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private Font m_Font;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }

        public virtual Font font { get => m_Font; set => m_Font = value; }
    }

    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private SpriteState m_SpriteState;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        public SpriteState spriteState { get => m_SpriteState; set => m_SpriteState = value; }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class InputField : Selectable
    {
        [SerializeField] private string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;

        /// <summary>
        /// Always clamps to 0..1 and calls no listeners, where Unity clamps to minValue..maxValue
        /// (0 and 1 by default) and raises onValueChanged.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;

        private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        // Setting a new value calls the listeners with it.
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform m_Content;
        [SerializeField] private float m_VerticalNormalizedPosition = 1f;

        public RectTransform content { get => m_Content; set => m_Content = value; }

        /// <summary>
        /// Only stored, unlike Unity, which derives it from the content's position and moves the
        /// content when it is set.
        /// </summary>
        public float verticalNormalizedPosition { get => m_VerticalNormalizedPosition; set => m_VerticalNormalizedPosition = value; }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Size = 0.2f;

        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
    }

    public class Outline : Shadow
    {
    }
}
