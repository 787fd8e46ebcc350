// Stand-in of the Unity engine's UI (UnityEngine.UI) and pointer events (UnityEngine.EventSystems),
// written for the project's scripts: texts, toggles in groups with their change handlers, input fields,
// scroll rects. Nothing is drawn; the example prints what is on screen.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : MonoBehaviour { }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1f;
    }

    public static class LayoutRebuilder
    {
        /// <summary>No layout here: texts are read as they are set.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    /// <summary>Toggles of a group: one is on; turning one on turns the others off.</summary>
    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();
            public void AddListener(Action<bool> call) => listeners.Add(call);
            public void Invoke(bool value) { foreach (var l in listeners.ToArray()) l(value); }
        }

        bool _isOn;
        ToggleGroup _group;
        public bool interactable { get; set; } = true;
        /// <summary>Called with the new value, on a change only.</summary>
        public ToggleEvent onValueChanged { get; } = new ToggleEvent();

        public ToggleGroup group
        {
            get => _group;
            set { _group?.toggles.Remove(this); _group = value; _group?.toggles.Add(this); }
        }

        /// <summary>The last toggle on in a group stays on; one turned on turns the others of its group off.</summary>
        public bool isOn
        {
            get => _isOn;
            set
            {
                if (value == _isOn || (!value && _group != null && !_group.toggles.Exists(t => t != this && t._isOn)))
                    return;
                _isOn = value;
                if (value && _group != null)
                    foreach (Toggle other in _group.toggles.ToArray())
                        if (other != this) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }

    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
