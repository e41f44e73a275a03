/*
 * Holds job state: the current boss id, a daily event counter, experience per job, and lists of
 * shown and unique event ids. At init each value is loaded with its default as the fallback. The
 * two bindable values then save themselves on every change through listeners. The three
 * collections are written only by their Save methods, so each edit to them needs the matching
 * call.
 */
using System.Collections.Generic;
using UnityEngine;
using QFramework;
namespace FindingLoveGame
{
    public class WorkModel : AbstractModel,IWorkModel
    {
        // 记录当前的BOSSID
        public BindableProperty<int> NowWorkID { get; set; } = new BindableProperty<int>(){Value = 10001000};

        IStorage mStorage;

        public Dictionary<string, int> JobExpDic { get; set; } = new Dictionary<string, int>();
        public List<int> JobEvtShowed { get; set; } = new List<int>();

        public BindableProperty<int> DailyJobEvtTimes { get; set; } = new BindableProperty<int>();
        public List<int> UniqueEvtIds { get; set; } = new List<int>();

        protected override void OnInit()
        {
            mStorage = this.GetUtility<IStorage>();
            // These loads run before the listeners are registered, so assigning the loaded values
            // triggers no save.
            NowWorkID.Value = mStorage.Load("NowWorkID", NowWorkID.Value);
            DailyJobEvtTimes.Value = mStorage.Load("DailyJobEvtTimes", DailyJobEvtTimes.Value);
            JobExpDic = mStorage.Load<Dictionary<string, int>>("JobExpDic", JobExpDic);
            JobEvtShowed = mStorage.Load<List<int>>("JobEvtShowed", JobEvtShowed);
            UniqueEvtIds = mStorage.Load<List<int>>("UniqueEvtIds", UniqueEvtIds);


            // From here on, every change to NowWorkID or DailyJobEvtTimes writes the new value to
            // storage at once.
            NowWorkID.Register(x => {
                mStorage.Save<int>("NowWorkID", NowWorkID.Value);
            });
            DailyJobEvtTimes.Register(x => {
                mStorage.Save<int>("DailyJobEvtTimes", DailyJobEvtTimes.Value);
            });
        }

        /// <summary>
        /// The three collections are saved whole each time.
        /// </summary>
        public void SaveJobExpDic()
        {
            mStorage.Save<Dictionary<string, int>>("JobExpDic", JobExpDic);
        }

        public void SaveJobEvtShowed()
        {
            mStorage.Save<List<int>>("JobEvtShowed", JobEvtShowed);
        }
        public void SaveUniqueEvtIds()
        {
            mStorage.Save<List<int>>("UniqueEvtIds", UniqueEvtIds);
        }
    }

}
