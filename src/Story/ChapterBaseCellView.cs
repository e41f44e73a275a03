/*
 * Base cell for the chapter scroller: it holds the click delegate and a SetData hook that is empty
 * unless overridden.
 */
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace Story
{
    public class ChapterBaseCellView : EnhancedScrollerCellView
    {
        public CellStartGameBtnClickedDelegate CellStartGameBtnClickedDelegate;

        public virtual void SetData(ChapterConfig info, List<GroupConfig> list)
        {
        }
    }
}
