/*
 * Holds normal task values by string key and rewarded main task ids in a list, each collection
 * with its own save call.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface ITaskModel : IModel
	{
        Dictionary<string, int> NormalTskDic { get; set; }
        List<int> MainTskRewardedIds { get; set; }
        void SaveNormalTskDic();
        void SaveMainTskRewardedIds();
    }
}
