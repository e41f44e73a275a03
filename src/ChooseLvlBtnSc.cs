/*
 * Decides whether this button shows a red dot: the dot appears as soon as any configured main task
 * has a star requirement no higher than its chapter's flower total and has not been rewarded yet,
 * and is hidden otherwise. UpdateRed runs once in Start and can be run again through Ins, which
 * holds the most recently started instance.
 */
using FindingLoveGame;
using QFramework;
using System.Collections.Generic;
using UnityEngine;

public class ChooseLvlBtnSc : AbstractFindLoveGameController
{
    public static ChooseLvlBtnSc Ins;
    /// <summary>
    /// Chapter number mapped to flower total, filled lazily by getTotalNum and emptied at the start
    /// of each UpdateRed pass.
    /// </summary>
    Dictionary<int, int> totalNum = new Dictionary<int, int>();
    // Start is called before the first frame update
    void Start()
    {
        Ins = this;
        UpdateRed();
    }

    public void UpdateRed()
    {
        // With no chapter data loaded, the method returns before touching the dot, so it keeps
        // whatever state it already had.
        if (this.GetModel<IStoryModel>().GetChapterDataDict().Keys.Count == 0)
        {
            return;
        }
        // Clearing makes each pass use fresh pass data, while tasks of the same chapter within one
        // pass share one computed total.
        totalNum.Clear();
        foreach (var item in TaskSlgtSc.Instance.MainTskCfgSons)
        {
            // The first task that qualifies shows the dot and ends the loop, so later tasks are
            // not checked.
            if (item.Value.Star <= getTotalNum(item.Value.CheckPoint) && this.GetModel<ITaskModel>().MainTskRewardedIds.IndexOf(item.Value.Id) < 0)
            {
                RedPointSc.Instance.ShowRedPoint(transform);
                return;
            }
        }
        RedPointSc.Instance.HideRedPoint(transform);
        
    }

    private int getTotalNum(int chapterNum)
    {

        if (!totalNum.ContainsKey(chapterNum))
        {
            var chapterStr = chapterNum.ToString();
            SingleChapterData sData = this.GetModel<IStoryModel>().GetOneChapterDict(chapterStr);
            int sum = 0;
            // Each part score is weighed: 1 gives one flower, 3 or 4 give two, any other value
            // gives three; for example scores {1, 3, 5} sum to 1 + 2 + 3 = 6.
            foreach (int currScore in sData.PassPart.Values)
            {
                if (currScore == 1)
                {
                    sum += 1;
                }
                else if (currScore == 3 || currScore == 4)
                {
                    sum += 2;
                }
                else
                {
                    sum += 3;
                }
            }
            totalNum[chapterNum] = sum;
        }
        return totalNum[chapterNum];
    }

    private void Update()
    {
        
    }
}
