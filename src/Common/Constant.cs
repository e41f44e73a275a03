/*
 * Singleton holding the event enumeration; the explicit 3 makes the following members 4, 5 and 6.
 */
using UnityEngine;
namespace Common
{
    public sealed class Constant : Singleton<Constant>
    {

        ///事件要与表格里面一样
        public enum EventName
        {
            UpdateStrength = 3,
            GetBookTrans,
            UpdateStrenView,
            OnFullScrUIClose
            


        }
    }
}
