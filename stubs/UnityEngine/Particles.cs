// Stand-in for Unity's ParticleSystem: no particles, only its timing. A system plays for main.duration seconds
// (on Play, or on activation when playOnAwake), then stops unless it loops; at the stop its stopAction runs
// (Callback sends OnParticleSystemStopped to the scripts on its object). Deactivation stops it at once.
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        public bool playOnAwake = true;
        public ParticleSystemStopAction stopAction;
        [NonSerialized] bool playing, wasActive;
        [NonSerialized] float playedAt;

        public ParticleSystem() => Ticker.Add(this, Step);

        public MainModule main => new MainModule(this);
        public bool isPlaying { get { Sync(); return playing; } }
        public bool isStopped => !isPlaying;
        public bool isEmitting => isPlaying;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                ps.wasActive = ps.gameObject.activeInHierarchy;
                ps.playing = true;
                ps.playedAt = Time.time;
            }
        }

        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            foreach (var ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) ps.playing = false;
        }

        void Sync()
        {
            bool active = gameObject != null && gameObject.activeInHierarchy;
            if (active && !wasActive && playOnAwake) { playing = true; playedAt = Time.time; }
            if (!active) playing = false;
            wasActive = active;
        }

        void Step(float deltaTime)
        {
            Sync();
            if (!playing || loop || Time.time - playedAt < duration - 0.0001f) return;
            playing = false;
            switch (stopAction)
            {
                case ParticleSystemStopAction.Callback: gameObject.SendMessage("OnParticleSystemStopped", null, SendMessageOptions.DontRequireReceiver); break;
                case ParticleSystemStopAction.Disable: gameObject.SetActive(false); break;
                case ParticleSystemStopAction.Destroy: Object.Destroy(gameObject); break;
            }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get => system.loop; set => system.loop = value; }
            public float duration { get => system.duration; set => system.duration = value; }
            public bool playOnAwake { get => system.playOnAwake; set => system.playOnAwake = value; }
            public ParticleSystemStopAction stopAction { get => system.stopAction; set => system.stopAction = value; }
        }
    }
}
