/*
 * Stores one special furniture's config Id, used as the SpecialSuite lookup key, with its UnClock
 * and Level.
 */
using Debug = UnityEngine.Debug;

namespace FindingLoveGame
{   
    public class SingleSpecialFurniture
    {
        public int Id;
        public int UnClock;
        public int Level;
    }
}
