/*
 * Data holder for a delayed action: its length in seconds, the callback, start and finish times
 * and a state.
 */
using System;
namespace ShootingEditor2D
{
    public class DelayTask
    {
        public float Seconds { get; set; }
        public Action OnFinish { get; set; }

        public float StartSeconds { get; set; }
        public float FinishSeconds { get; set; }

        public DelayTypeState State { get; set; }
    }
}
