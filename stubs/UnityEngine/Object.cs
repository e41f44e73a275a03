// Stand-in for Unity's object model: Object, GameObject, Component, Transform, RectTransform, Behaviour.
// Objects live in the Host's world; a destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => id;

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b)
        {
            bool aa = Alive(a), bb = Alive(b);
            if (!aa || !bb) return aa == bb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && !Alive(this);
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().Name})";

        public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, parent);
        /// <summary>
        /// worldPositionStays is ignored here, whereas Unity with false keeps the original's local
        /// position, rotation and scale under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Host.Clone(original, parent);
        /// <summary>
        /// rotation is ignored here, whereas Unity gives the clone that rotation. The same holds
        /// for the overload below.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var o = (T)Host.Clone(original, null);
            Host.TransformOf(o).position = position;
            return o;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var o = (T)Host.Clone(original, parent);
            Host.TransformOf(o).position = position;
            return o;
        }
        public static void Destroy(Object obj) => Host.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => Host.KeepOnLoad(target);
        public static T FindObjectOfType<T>() where T : Object => Host.LiveComponents(false).OfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Host.LiveComponents(false).OfType<T>().ToArray();
    }

    [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        /// <summary>False for prefab assets: they hold state but don't run.</summary>
        internal bool live;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, false) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool live, bool rect)
        {
            base.name = name;
            this.live = live;
            var t = rect ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            Host.Track(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// A tag that is not defined simply gives false here, whereas Unity also logs an error.
        /// </summary>
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && live && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }
        /// <summary>
        /// Always the active scene here, whereas Unity returns the scene the object belongs to.
        /// </summary>
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            Host.ActiveChanged(this, before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = Host.NewComponent(this, type);
            if (activeInHierarchy) Host.Activate(c);
            return c;
        }
        public T GetComponent<T>() => transform.GetComponent<T>();
        public Component GetComponent(Type t) => transform.GetComponent(t);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => transform.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null; }
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => Host.SendMessage(this, method, value, options);
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        public void BroadcastMessage(string method, object value = null)
        {
            foreach (var t in transform.GetComponentsInChildren<Transform>(true)) Host.SendMessage(t.gameObject, method, value, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name) => Host.Find(name);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws. As in Unity,
        /// inactive objects are skipped.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => gameObject.components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
        public T[] GetComponents<T>() => gameObject.components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null; }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeSelf) return;
            list.AddRange(t.gameObject.components.Where(c => !c.destroyed).OfType<T>());
            foreach (var child in t.children.ToArray()) Collect(child, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }
        /// <summary>
        /// Equals localRotation and ignores parents' rotations, whereas Unity's rotation and
        /// eulerAngles are in world space.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        /// <summary>
        /// Applies the parents' scale and position but no rotation, whereas Unity's TransformPoint
        /// also rotates the point.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var d = p - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }
        /// <summary>
        /// Adds to localPosition, whereas Unity's Translate moves along the object's own axes in
        /// world units, so results differ under a rotated or scaled parent or on a rotated object.
        /// </summary>
        public void Translate(Vector3 v) => localPosition += v;
        public void Rotate(Vector3 e) => eulerAngles = eulerAngles + e;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue) return;
            var world = position;
            bool before = gameObject.activeInHierarchy;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            Host.ActiveChanged(gameObject, before);
        }
        public int GetSiblingIndex() => parentValue == null ? 0 : parentValue.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (parentValue == null) return;
            var list = parentValue.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parentValue) if (t == p) return true;
            return false;
        }

        /// <summary>Finds a descendant by a '/'-separated path of names, inactive ones included; null when missing.</summary>
        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                cur = cur.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (cur == null) return null;
            }
            return cur;
        }
        public Transform FindChild(string path) => Find(path);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Plain fields here, independent of anchoredPosition and sizeDelta, whereas in Unity they
        /// are computed from and written through those values.
        /// </summary>
        public Vector2 offsetMin, offsetMax;
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        /// <summary>
        /// Built from sizeDelta and pivot alone. In Unity, when anchorMin and anchorMax differ, the
        /// rect also takes in part of the parent's size.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y);
            else sizeDelta = new Vector2(sizeDelta.x, size);
        }
        public enum Axis { Horizontal, Vertical }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Host.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;
    }
}
