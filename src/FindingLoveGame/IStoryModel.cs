/*
 * Holds story progress: chapter data keyed by a string belong, the current chapter index, unlocked
 * fb ids, red-dot lists by type, and two bindable counters. Chapter and part keys are strings,
 * while the chapter index, red-dot types and fb ids are ints.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface IStoryModel : IModel
	{
        Dictionary<string, SingleChapterData> Chapter { get; }
        BindableProperty<int> ChapterIndex { get; }
        List<int> UnlockFbIds { get; }
        /// <summary>
        /// Red-dot lists are keyed by string, although AddRedEvent, RemoveRedEvent and
        /// GetOneRedListData all take an int typeId.
        /// </summary>
        Dictionary<string, List<int>> RedDict { get; }
        BindableProperty<int> RandomPass { get; set; }
        BindableProperty<int> CollectHeart { get; set; }
        void AddNpcFbStory(int fbId);
        Dictionary<string, SingleChapterData> GetChapterDataDict();
        SingleChapterData GetOneChapterDict(string belong);
        /// <summary>
        /// IsOnePass and SetOneChapterIndex take belong and part as strings, unlike
        /// SetChapterIndex, which takes an int belong.
        /// </summary>
        bool IsOnePass(string belong, string part);
        void SetOneChapterIndex(string belong, string part);
        void SaveChapter();
        /// <summary>
        /// 设置当前所在章节，同一期数值相等
        /// </summary>
        /// <param name="belong"></param>
        void SetChapterIndex(int belong);
        /// <summary>
        /// 获取当前所在章节，同一期数值相等
        /// </summary>
        /// <returns></returns>
        int GetChapterIndex();
        /// <summary>
        /// 增加红点事件
        /// </summary>
        /// <param name="typeId">红点类型</param>
        /// <param name="goodsId">红点需要的配置ID</param>
        void AddRedEvent(int typeId, int goodsId);
        /// <summary>
        /// 删除一个红点
        /// </summary>
        /// <param name="typeId"></param>
        void RemoveRedEvent(int typeId);
        List<int> GetOneRedListData(int typeId);
    }
}
