// Stands in for Unity UI (UnityEngine.UI and UnityEngine.EventSystems): graphics, Text, Image, Button, Dropdown, pointer events.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] float m_FillAmount = 1f;

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick => m_OnClick;
    }

    public class Dropdown : Selectable
    {
        [SerializeField] List<string> m_Options = new List<string>();
        [SerializeField] int m_Value;

        public List<string> options => m_Options;
        /// <summary>
        /// Setting the value raises no change event, unlike Unity's Dropdown, which invokes
        /// onValueChanged, and the options here are plain strings rather than OptionData.
        /// </summary>
        public int value { get => m_Value; set => m_Value = m_Options.Count == 0 ? 0 : Mathf.Clamp(value, 0, m_Options.Count - 1); }

        public void AddOptions(List<string> options) => m_Options.AddRange(options);
    }
}
