// Stand-in for Unity's rendering and animation components: they keep the state the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => System.Array.Find(Object.FindObjectsOfType<Camera>(), c => c.CompareTag("MainCamera")) ?? Object.FindObjectOfType<Camera>();
        public float orthographicSize = 5;
        public bool orthographic = true;
        public float depth;
        public Color backgroundColor;
        public Texture targetTexture;
        public void Render() => (targetTexture as RenderTexture)?.Clear(backgroundColor);
        /// <summary>Screen pixels to world units for an orthographic camera looking along +z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public string currentState { get; private set; }
        public float speed = 1;
        public static int StringToHash(string name) => name.GetHashCode();
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out var v) && (bool)v;
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => parameters[id] = true;
        public void ResetTrigger(string name) => parameters.Remove(StringToHash(name));
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => currentState = stateName;
        public void Update(float deltaTime) { }
        // The controller, as plain data (run by AnimatorStates.cs): state 0 is the entry; state i is entered from it
        // when the bool (or trigger) enterOn[i] is set, goes back to it after lengths[i] seconds, and runs the
        // StateMachineBehaviour named behaviours[i].
        public string[] states = new string[0], enterOn = new string[0], behaviours = new string[0];
        public float[] lengths = new float[0];
        [System.NonSerialized] internal AnimatorStates run;
        public Animator() => run = new AnimatorStates(this);
    }
}
