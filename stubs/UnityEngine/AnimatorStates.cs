// Stand-in for an Animator's controller at run time: the plain states set on Animator (see Components.cs),
// the StateMachineBehaviours attached to them (ScriptableObjects), and AnimatorStateInfo. Disabling the
// object puts the animator back in its entry state, as Unity does.
using System;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// Only constructs the object, while Unity's CreateInstance also calls the instance's Awake
        /// and OnEnable.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public int shortNameHash => Animator.StringToHash(name);
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Matches only the plain state name, while Unity's IsName also accepts the layer-qualified
        /// name, such as "Base Layer.Jump".
        /// </summary>
        public bool IsName(string stateName) => stateName == name;
    }

    internal sealed class AnimatorStates
    {
        readonly Animator animator;
        int state;
        float time;
        StateMachineBehaviour[] behaviours;

        internal AnimatorStates(Animator animator)
        {
            this.animator = animator;
            Ticker.Add(animator, Step);
        }

        bool Param(string name) =>
            !string.IsNullOrEmpty(name) && animator.parameters.TryGetValue(Animator.StringToHash(name), out var v) && v is bool b && b;

        float Length(int i) => i < animator.lengths.Length ? animator.lengths[i] : 0;

        AnimatorStateInfo Info(int i) => new AnimatorStateInfo
        {
            name = animator.states[i], length = Length(i), normalizedTime = Length(i) > 0 ? time / Length(i) : 0
        };

        StateMachineBehaviour Behaviour(int i)
        {
            behaviours ??= new StateMachineBehaviour[animator.states.Length];
            var typeName = i < animator.behaviours.Length ? animator.behaviours[i] : null;
            if (behaviours[i] == null && !string.IsNullOrEmpty(typeName))
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == typeName && typeof(StateMachineBehaviour).IsAssignableFrom(t))
                    ?? throw new InvalidOperationException("no StateMachineBehaviour " + typeName);
                behaviours[i] = (StateMachineBehaviour)ScriptableObject.CreateInstance(type);
            }
            return behaviours[i];
        }

        void Go(int next)
        {
            var info = Info(state);
            Behaviour(state)?.OnStateExit(animator, info, 0);
            state = next;
            time = 0;
            animator.Play(animator.states[next]);
            Behaviour(next)?.OnStateEnter(animator, Info(next), 0);
        }

        void Step(float deltaTime)
        {
            if (animator.states.Length == 0) return;
            if (!animator.isActiveAndEnabled) { state = 0; time = 0; return; }
            time += deltaTime * animator.speed;
            if (state == 0)
            {
                for (int i = 1; i < animator.states.Length; i++)
                    if (Param(i < animator.enterOn.Length ? animator.enterOn[i] : null)) { Go(i); return; }
            }
            else if (Length(state) > 0 && time >= Length(state)) { Go(0); return; }
            Behaviour(state)?.OnStateUpdate(animator, Info(state), 0);
        }
    }
}
