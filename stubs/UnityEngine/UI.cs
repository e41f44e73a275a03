// Stand-in for Unity's events, UI (uGUI) and event system: state and callbacks only, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        /// <summary>Calls wired in the view file (target object, method name), kept by Instantiate.</summary>
        internal List<(Object target, string method)> persistent = new List<(Object, string)>();
        protected readonly List<Delegate> listeners = new List<Delegate>();
        public int GetPersistentEventCount() => persistent.Count;
        public void RemoveAllListeners() => listeners.Clear();
        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => ((Object)Host.CopyValue(p.target, map), p.method)).ToList();
            return copy;
        }
        internal void AddPersistent(Object target, string method) => persistent.Add((target, method));
        protected void Fire(object[] args)
        {
            foreach (var (target, method) in persistent.ToArray())
                if (target) ((GameObject)target).SendMessage(method, args.FirstOrDefault());
            foreach (var l in listeners.ToArray()) Host.Guard(() => l.DynamicInvoke(args));
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke() => Fire(new object[0]);
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0) => Fire(new object[] { arg0 });
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public RenderMode renderMode;
        public Camera worldCamera;
        public float scaleFactor = 1;
        public static void ForceUpdateCanvases() { }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; } = new Rect(0, 0, 2, 2);
        public Vector2 pivot { get; internal set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name };
        /// <summary>
        /// pixelsPerUnit is ignored here, while Unity uses it to size the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }

    public partial class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public partial class Material : Object { }
    public class Font : Object { }
    /// <summary>
    /// Every clip lasts 1 second here, while Unity gives the clip's real length.
    /// </summary>
    public class AudioClip : Object { public float length => 1; }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform => (RectTransform)transform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual void SetNativeSize() { }
        public void SetAllDirty() { }
        /// <summary>
        /// This sets the colour's alpha at once. Unity instead fades the CanvasRenderer alpha over
        /// the duration and leaves color alone.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color = new Color(color.r, color.g, color.b, alpha);
    }

    public abstract class MaskableGraphic : Graphic { public bool maskable = true; }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize = 14;
        public Font font;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool supportRichText = true;
        public float lineSpacing = 1;
        /// <summary>
        /// This is a rough measure that counts each character as fontSize wide, so "Hi" at 14 gives
        /// 28. Unity measures the font's glyphs.
        /// </summary>
        public float preferredWidth => text.Length * fontSize;
        public float preferredHeight => (text.Count(ch => ch == '\n') + 1) * fontSize * lineSpacing;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1;
        public bool preserveAspect;
    }

    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Selectable : Behaviour, IPointerClickHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public Animator animator => GetComponent<Animator>();
        public bool IsInteractable()
        {
            // Unlike Unity, a group with ignoreParentGroups does not stop the walk up.
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.interactable) return false;
            return interactable;
        }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void Select() { }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public override void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here, while Unity's Button answers only the left one.
            if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        public Graphic graphic;
        [SerializeField] bool m_IsOn;
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);
        /// <summary>
        /// Unlike Unity, turning a grouped toggle off from code can leave a group without
        /// allowSwitchOff with none on.
        /// </summary>
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (value && group != null)
                foreach (var other in group.Toggles().Where(t => t != this && t.isOn).ToList()) other.isOn = false;
            if (notify) onValueChanged.Invoke(value);
        }
        public override void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !IsInteractable()) return;
            if (group != null && isOn && !group.allowSwitchOff) return;
            isOn = !isOn;
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        internal IEnumerable<Toggle> Toggles() => Host.LiveObjects().SelectMany(g => g.components).OfType<Toggle>().Where(t => t.group == this);
        public IEnumerable<Toggle> ActiveToggles() => Toggles().Where(t => t.isOn);
        public bool AnyTogglesOn() => ActiveToggles().Any();
        public void SetAllTogglesOff() { foreach (var t in Toggles()) t.isOn = false; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        public bool wholeNumbers;
        [SerializeField] float m_Value;
        public float value
        {
            get => m_Value;
            set
            {
                var v = Mathf.Clamp(wholeNumbers ? Mathf.Round(value) : value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
        public float normalizedValue { get => maxValue == minValue ? 0 : (value - minValue) / (maxValue - minValue); set => this.value = minValue + value * (maxValue - minValue); }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent;
        public Graphic placeholder;
        public int characterLimit;
        [SerializeField] string m_Text = "";
        public string text
        {
            get => m_Text;
            // Unlike Unity, characterLimit is not applied, and onValueChanged fires even when the
            // text is unchanged.
            set
            {
                m_Text = value ?? "";
                if (textComponent != null) textComponent.text = m_Text;
                onValueChanged.Invoke(m_Text);
            }
        }
        /// <summary>What typing into the field does: the text changes, then editing ends.</summary>
        public void Type(string value) { text = value; onEndEdit.Invoke(m_Text); }
    }

    public class GraphicRaycaster : Behaviour { }
    public class Mask : Behaviour { }
    public class RectMask2D : Behaviour { }
    public class Outline : Behaviour { }
    public class Shadow : Behaviour { }

    public class LayoutElement : Behaviour
    {
        public bool ignoreLayout;
        public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
    }

    public abstract class LayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize, spacing; }
    public class ContentSizeFitter : Behaviour { }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content, viewport;
        public bool horizontal, vertical = true;
        public float verticalNormalizedPosition = 1, horizontalNormalizedPosition;
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public void StopMovement() { }
    }
}

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public GameObject pointerPress;
        public GameObject pointerEnter;
        public int clickCount = 1;
        public InputButton button;
        public enum InputButton { Left, Right, Middle }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem current_;
        public static EventSystem current { get => current_ ? current_ : null; set => current_ = value; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject go) => currentSelectedGameObject = go;
        void Awake() { if (!current_) current_ = this; }

        /// <summary>A click on the object as a touch would deliver it: the nearest object up the tree that handles it takes it.</summary>
        public static bool Click(GameObject target)
        {
            for (var t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.GetComponents<IPointerClickHandler>().Where(h => h is not Behaviour b || b.isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                var data = new PointerEventData { pointerPress = t.gameObject, pointerEnter = target, position = Input.mousePosition };
                if (current) current.SetSelectedGameObject(t.gameObject);
                foreach (var h in handlers) Host.Guard(() => h.OnPointerClick(data));
                return true;
            }
            return false;
        }
    }
}
