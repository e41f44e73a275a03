using System;
using QFramework;
using UnityEngine;

namespace ShootingEditor2D
{
    /// <summary>
    /// Tracks a delay task moving from NotStart to Started to Finish.
    /// </summary>
    public enum DelayTypeState
    {
        NotStart,
        Started,
        Finish
    }
    public interface ITimeSystem:ISystem
    {
        /// <summary>
        /// Read-only clock for the owner's delay tasks.
        /// </summary>
        float CurrentTime { get; }

        /// <summary>
        /// onFinish runs once the given seconds have elapsed.
        /// </summary>
        void AddDelayTask(float seconds, Action onFinish);
    }

    
}
