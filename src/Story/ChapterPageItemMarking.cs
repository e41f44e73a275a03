/*
 * Blank cell that ChapterPage uses for its trailing None entry; its SetData is the empty one it
 * inherits.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace Story
{
    public class ChapterPageItemMarking : ChapterBaseCellView
    {
    }
}
