/*
 * Keeps a clock of seconds since OnInit, advanced each frame by a hidden, scene-surviving
 * MonoBehaviour, and fires one-shot delay tasks. A task starts timing on the first update after it
 * is added, and its callback runs on a later update once the clock reaches its finish time, so
 * even a zero delay waits one update.
 */
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;

namespace ShootingEditor2D
{
    /// <summary>
    /// Clock of seconds since the system started, advanced every frame by a hidden updater; runs each
    /// delay task once when its time is due.
    /// </summary>
    public class TimeSystem : AbstractSystem, ITimeSystem
    {
        public class TimeSystemUpdateBehaviour : MonoBehaviour
        {
            public event Action OnUpdate;

            private void Update()
            {
                OnUpdate?.Invoke();
            }
        }

        private readonly LinkedList<DelayTask> mDelayTasks = new LinkedList<DelayTask>();

        public float CurrentTime { get; private set; }

        protected override void OnInit()
        {
            var updateBehaviourGameObject = new GameObject(nameof(TimeSystemUpdateBehaviour));
            UnityEngine.Object.DontDestroyOnLoad(updateBehaviourGameObject);
            updateBehaviourGameObject.hideFlags = HideFlags.HideInHierarchy;
            // Subscribing OnUpdate here is what advances CurrentTime; without it no task would
            // ever fire.
            updateBehaviourGameObject.AddComponent<TimeSystemUpdateBehaviour>().OnUpdate += OnUpdate;
            CurrentTime = 0;
        }

        public void AddDelayTask(float seconds, Action onFinish)
        {
            mDelayTasks.AddLast(new DelayTask
            {
                Seconds = seconds,
                OnFinish = onFinish,
                State = DelayTypeState.NotStart
            });
        }

        private void OnUpdate()
        {
            // Time.deltaTime is scaled time, so a zero timeScale also stops this clock.
            CurrentTime += Time.deltaTime;
            var node = mDelayTasks.First;
            while (node != null)
            {
                var task = node.Value;
                // Next is read before the node may be removed, so the walk goes on after a
                // removal.
                var next = node.Next;
                if (task.State == DelayTypeState.NotStart)
                {
                    task.State = DelayTypeState.Started;
                    task.StartSeconds = CurrentTime;
                    // For example, a 2-second task first seen at CurrentTime 5.1 finishes on the
                    // first update at or past 7.1.
                    task.FinishSeconds = CurrentTime + task.Seconds;
                }
                else if (task.State == DelayTypeState.Started && CurrentTime >= task.FinishSeconds)
                {
                    task.State = DelayTypeState.Finish;
                    mDelayTasks.Remove(node);
                    task.OnFinish?.Invoke();
                }
                node = next;
            }
        }
    }
}
