/*
 * Declares delegate types for a start-game button click that carries group configs, a title and
 * chapter data, and for opening a chat.
 */
using System.Collections.Generic;
using FindingLoveGame;
using UnityEngine;

namespace Story
{
    public delegate void CellStartGameBtnClickedDelegate(List<GroupConfig> data, string titleName, SingleChapterData singleChapterData);

    public delegate void OpenChatDelegate(ChatExtendData data);
}
