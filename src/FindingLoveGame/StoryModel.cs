/*
 * Holds story progress: per-chapter pass data keyed by chapter string, the current chapter index,
 * unlocked NPC story ids and red-dot markers. OnInit loads each from storage, with the property's
 * default as the fallback. ChapterIndex saves itself through a change listener. The collections
 * are saved only by explicit calls, either the Api methods or SaveChapter. RandomPass and
 * CollectHeart are neither loaded nor saved here.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;
namespace FindingLoveGame
{
    /// <summary>
    /// 每章数据结构体
    /// </summary>
    public class SingleChapterData
    {
        /// <summary>
        /// Keyed by the part number as a string; IsOnePass checks only whether a key exists, never
        /// its int value.
        /// </summary>
        public Dictionary<string, int> PassPart;/*闯关状态*/
        /// <summary>
        /// GetOneChapterDict does not create this, so it stays null on chapters made there.
        /// </summary>
        public Dictionary<string, bool> Rewarded;/*领取状态*/
        public int Index;/*所属章节*/
        public int JumpTo;/*上次退出位置*/
    }

    public class StoryModel : AbstractModel,IStoryModel
    {
        // 挑战关卡数据
        public Dictionary<string, SingleChapterData> Chapter { get; private set; } = new Dictionary<string, SingleChapterData>();
        //当前的章节ID
        public BindableProperty<int> ChapterIndex { get; private set; } = new BindableProperty<int>() { 
            Value = 1
        };
        //解锁的npc剧情id
        public List<int> UnlockFbIds { get; private set; } = new List<int>();
        //红点字典
        public Dictionary<string, List<int>> RedDict { get; private set; } = new Dictionary<string, List<int>>();

        //逻辑方面意义数据
        public BindableProperty<int> RandomPass { get; set; } = new BindableProperty<int>();
        //收藏爱心计数
        public BindableProperty<int> CollectHeart { get; set; } = new BindableProperty<int>()
        {
            Value = 0
        };

        /// <summary>
        /// Set in OnInit; every save below goes through it, so the Api methods need init to have
        /// run.
        /// </summary>
        IStorage mStorage;
        protected override void OnInit()
        {
            mStorage = this.GetUtility<IStorage>();
            // With nothing stored, each Load returns the fallback given, so a first run keeps the
            // empty collections and chapter 1.
            Chapter = mStorage.Load<Dictionary<string, SingleChapterData>>("Chapter", Chapter);
            ChapterIndex.Value = mStorage.Load<int>("ChapterIndex", ChapterIndex.Value);
            UnlockFbIds = mStorage.Load<List<int>>("UnlockFbIds", UnlockFbIds);
            RedDict = mStorage.Load<Dictionary<string, List<int>>>("RedDict", RedDict);

            // Registered after loading, so the assignment above causes no save; later changes,
            // including through SetChapterIndex, are written at once.
            ChapterIndex.Register(x => {
                mStorage.Save<int>("ChapterIndex", ChapterIndex.Value);
            });
        }

        void SaveUnlockFbIds()
        {
            mStorage.Save<List<int>>("UnlockFbIds", UnlockFbIds);
        }
        public void SaveChapter()
        {
            mStorage.Save("Chapter", Chapter);
        }

        #region Api
        public void AddNpcFbStory(int fbId)
        {
            // Recreates the list if it is null.
            if (UnlockFbIds == null)
            {
                UnlockFbIds = new List<int>();
            }
            // A duplicate id is ignored, but the list is still saved.
            if (!UnlockFbIds.Contains(fbId))
            {
                UnlockFbIds.Add(fbId);
            }
            SaveUnlockFbIds();
        }
        public Dictionary<string, SingleChapterData> GetChapterDataDict()
        {
            return Chapter;
        }
        public SingleChapterData GetOneChapterDict(string belong)
        {
            // A missing chapter is created on read with Index 0 and JumpTo 1, but it reaches
            // storage only when SaveChapter runs.
            if (!Chapter.ContainsKey(belong)) {
                Chapter[belong] = new SingleChapterData();
                Chapter[belong].PassPart = new Dictionary<string, int>();
                Chapter[belong].Index = 0;
                Chapter[belong].JumpTo = 1;
            }
            return Chapter[belong];
        }
        public bool IsOnePass(string belong, string part)
        {
            var dict = GetOneChapterDict(belong);
            // True when the part has no PassPart entry, e.g. every part of a chapter just created.
            if (!dict.PassPart.ContainsKey(part))
            {
                return true;
            }
            return false;
        }
        public void SetOneChapterIndex(string belong,string part)
        {
            // Part "12" sets JumpTo to 12; a non-numeric part makes int.Parse throw before
            // anything is saved.
            GetOneChapterDict(belong).JumpTo = int.Parse( part);
            SaveChapter();
        }

        /// <summary>
        /// 设置大章节
        /// </summary>
        /// <param name="belong"></param>
        public void SetChapterIndex(int belong)
        {
            ChapterIndex.Value = belong;
        }

        /// <summary>
        /// 获取大章节
        /// </summary>
        /// <returns></returns>
        public int GetChapterIndex()
        {
            return ChapterIndex.Value;
        }

        void SaveRedDict()
        {
            mStorage.Save<Dictionary<string, List<int>>>("RedDict", RedDict);
        }
        /// <summary>
        /// 新增红点
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="goodsId"></param>
        public void AddRedEvent(int typeId, int goodsId)
        {
            List<int> data;
            if (!RedDict.TryGetValue(typeId.ToString(), out data))
            {
                data = new List<int>();
                RedDict.Add(typeId.ToString(), data);
            }

            // Ids are appended without a duplicate check, so adding goods 5 twice leaves [5, 5].
            data.Add(goodsId);
            SaveRedDict();
        }
        /// <summary>
        /// 消除红点
        /// </summary>
        /// <param name="typeId"></param>
        public void RemoveRedEvent(int typeId)
        {
            List<int> data;
            // Drops the type's whole list at once; the save runs even when the type had no entry.
            if (RedDict.TryGetValue(typeId.ToString(), out data))
            {
                RedDict.Remove(typeId.ToString());
            }
            SaveRedDict();
        }
        /// <summary>
        /// 读取该类型红点
        /// </summary>
        /// <param name="typeId"></param>
        public List<int> GetOneRedListData(int typeId)
        {
            List<int> data;
            // Returns null when the type has no entry; otherwise it returns the stored list
            // itself, not a copy.
            RedDict.TryGetValue(typeId.ToString(), out data);

            return data;
        }
        #endregion
    }
}
