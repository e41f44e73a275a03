/*
 * Numbers enemy skill and movement events in consecutive ranges starting at 24000.
 */
namespace QFramework.Example
{
    public static class EnemyEvent
    {
        public enum SkillEvent
        {
            Start = 24000,

            Play, // 24001

            Stop, // 24002

            End,  //24003
        }

        public enum MovementEvent
        {
            /// <summary>
            /// Equals SkillEvent.End (24003), so the two ranges share that value.
            /// </summary>
            Start = 24003,

            Arrived, // 24004

            End,  // 24005
        }
    }
}
