/*
 * Holds normal-task progress and the ids of claimed main-task rewards. Both are loaded from
 * storage at init, and each is saved only when its own Save method is called.
 */
using System.Collections.Generic;
using UnityEngine;
using QFramework;

namespace FindingLoveGame
{
    public class TaskModel : AbstractModel,ITaskModel
    {
        IStorage mStorage;
        protected override void OnInit()
        {
            mStorage = this.GetUtility<IStorage>();
            // NormalTskDic has no initializer, so the fallback passed to Load here is null.
            NormalTskDic = mStorage.Load<Dictionary<string, int>>("NormalTskDic", NormalTskDic);
            MainTskRewardedIds = mStorage.Load<List<int>>("MainTskRewardedIds", MainTskRewardedIds);
        }

        public void SaveNormalTskDic()
        {
            mStorage.Save<Dictionary<string, int>>("NormalTskDic", NormalTskDic);
        }
        public void SaveMainTskRewardedIds()
        {
            mStorage.Save<List<int>>("MainTskRewardedIds", MainTskRewardedIds);
        }
        public Dictionary<string, int> NormalTskDic { get; set; }
        /// <summary>
        /// Unlike NormalTskDic, this starts as an empty list.
        /// </summary>
        public List<int> MainTskRewardedIds { get; set; } = new List<int>();
    }
}
