/*
 * Defines UI event id ranges where MenuPanel starts at 3000 and SomeEvent begins where MenuPanel
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QFramework.Example
{
    /// <summary>
    /// 定制 UI 界面需要的事件
    /// </summary>
    public static class UIEventID
    {
        public enum MenuPanel
        {
            Start = 3000,

            ChangeMenuColor,

            End
        }

        public enum SomeEvent
        {
            /// <summary>
            /// MenuPanel.End is 3002 (Start 3000, ChangeMenuColor 3001), so this is 3002,
            /// SomeOperation 3003 and End 3004.
            /// </summary>
            Start = (int)MenuPanel.End,

            SomeOperation,

            End
        }
    }
}
