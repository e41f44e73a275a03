/*
 * Holds job state: current work id, experience per job key, shown and unique event id lists, and a
 * daily event counter.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface IWorkModel : IModel
	{
        BindableProperty<int> NowWorkID { get; set; }
        Dictionary<string, int> JobExpDic { get; set; }
        List<int> JobEvtShowed { get; set; }
        BindableProperty<int> DailyJobEvtTimes { get; set; }
        List<int> UniqueEvtIds { get; set; }
        /// <summary>
        /// Three save calls cover the dictionary and two lists; NowWorkID and DailyJobEvtTimes have
        /// none here.
        /// </summary>
        void SaveJobExpDic();
        void SaveJobEvtShowed();
        void SaveUniqueEvtIds();
    }
}
