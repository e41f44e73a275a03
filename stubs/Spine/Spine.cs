// Stand-in for the Spine runtime (spine-csharp: AnimationState, TrackEntry) and spine-unity (SkeletonAnimation,
// SkeletonGraphic). There is no skeleton data: every animation lasts the component's `duration` seconds, and
// the tracks advance by frames (on Host.Tick) while the component is active. Queueing, looping and the
// Start/Complete/End events follow spine's AnimationState.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class Animation
    {
        public string Name { get; }
        public float Duration { get; }
        public Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1;
        public TrackEntry Next { get; internal set; }
        public bool IsComplete => TrackTime >= Animation.Duration;
        public event TrackEntryDelegate Start, Complete, End;
        internal void OnStart() => Start?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
        public override string ToString() => Animation.Name;
    }

    public class AnimationState
    {
        readonly float duration;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly List<(TrackEntry entry, int kind)> events = new List<(TrackEntry, int)>();
        public float TimeScale { get; set; } = 1;
        public event TrackEntryDelegate Start, Complete, End;

        /// <summary>A state whose animations each last the given seconds.</summary>
        public AnimationState(float duration) { this.duration = duration; }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        TrackEntry NewEntry(int trackIndex, string name, bool loop) =>
            new TrackEntry { Animation = new Animation(name, duration), TrackIndex = trackIndex, Loop = loop };

        /// <summary>Plays the animation now on the track, replacing the current one and dropping what was queued.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var old = tracks[trackIndex];
            if (old != null) events.Add((old, 2));
            var entry = NewEntry(trackIndex, animationName, loop);
            tracks[trackIndex] = entry;
            events.Add((entry, 0));
            Drain();
            return entry;
        }

        /// <summary>Queues the animation after the track's last one; delay &lt;= 0 means when that one ends (plus delay).</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var entry = NewEntry(trackIndex, animationName, loop);
            var last = tracks[trackIndex];
            if (last == null)
            {
                entry.Delay = Math.Max(delay, 0);
                tracks[trackIndex] = entry;
                events.Add((entry, 0));
                Drain();
                return entry;
            }
            while (last.Next != null) last = last.Next;
            if (delay <= 0)
            {
                float d = last.Animation.Duration;
                if (d == 0) delay += last.TrackTime;
                else if (last.Loop) delay += d * (1 + (int)(last.TrackTime / d));
                else delay += Math.Max(d, last.TrackTime);
            }
            entry.Delay = delay;
            last.Next = entry;
            return entry;
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= tracks.Count || tracks[trackIndex] == null) return;
            events.Add((tracks[trackIndex], 2));
            tracks[trackIndex] = null;
            Drain();
        }

        /// <summary>Advances every track by delta seconds: completes, and moves on to queued entries whose time has come.</summary>
        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks[i];
                if (entry == null) continue;
                float d = delta * entry.TimeScale;
                if (entry.Delay > 0)
                {
                    entry.Delay -= d;
                    if (entry.Delay > 0) continue;
                    d = -entry.Delay;
                    entry.Delay = 0;
                }
                float last = entry.TrackTime, dur = entry.Animation.Duration;
                entry.TrackTime += d;
                var next = entry.Next;
                if (next != null && last >= next.Delay)
                {
                    next.TrackTime = last - next.Delay + d;
                    next.Delay = 0;
                    tracks[i] = next;
                    events.Add((entry, 2));
                    events.Add((next, 0));
                    continue;
                }
                bool complete = entry.Loop ? dur == 0 || (int)(entry.TrackTime / dur) > (int)(last / dur) : last < dur && entry.TrackTime >= dur;
                if (complete) events.Add((entry, 1));
            }
            Drain();
        }

        void Drain()
        {
            while (events.Count > 0)
            {
                var (entry, kind) = events[0];
                events.RemoveAt(0);
                switch (kind)
                {
                    case 0: entry.OnStart(); Start?.Invoke(entry); break;
                    case 1: entry.OnComplete(); Complete?.Invoke(entry); break;
                    default: entry.OnEnd(); End?.Invoke(entry); break;
                }
            }
        }
    }
}

namespace Spine.Unity
{
    /// <summary>spine-unity's world-space skeleton: it starts AnimationName (looping if loop) on Awake and updates every frame.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        [SerializeField] string _animationName;
        public bool loop;
        public float timeScale = 1;
        /// <summary>Stand-in for the skeleton data: how long each animation lasts, in seconds.</summary>
        public float duration = 1;
        [NonSerialized] public Spine.AnimationState state;

        public SkeletonAnimation() => Ticker.Add(this, dt => { if (isActiveAndEnabled) state?.Update(dt * timeScale); });

        public Spine.AnimationState AnimationState { get { Initialize(false); return state; } }
        public bool valid => state != null;

        /// <summary>The animation on track 0 (null when it has none); setting it plays that animation with `loop`.</summary>
        public string AnimationName
        {
            get => !valid ? _animationName : state.GetCurrent(0)?.Animation.Name;
            set
            {
                _animationName = value;
                if (!valid) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        public void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            state = new Spine.AnimationState(duration);
            if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
        }

        void Awake() => Initialize(false);
    }

    /// <summary>spine-unity's UI skeleton: it starts startingAnimation when first used or shown, and updates every frame.</summary>
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1;
        /// <summary>Stand-in for the skeleton data: how long each animation lasts, in seconds.</summary>
        public float duration = 1;
        [NonSerialized] Spine.AnimationState state;

        public SkeletonGraphic() => Ticker.Add(this, dt => { if (isActiveAndEnabled) AnimationState.Update(dt * timeScale); });

        public Spine.AnimationState AnimationState { get { Initialize(false); return state; } }
        public bool IsValid => state != null;

        public void Initialize(bool overwrite)
        {
            if (IsValid && !overwrite) return;
            state = new Spine.AnimationState(duration);
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
        }

        /// <summary>Drops the skeleton and its animations; the next use starts afresh.</summary>
        public void Clear() => state = null;
    }
}
