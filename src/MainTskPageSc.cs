/*
 * Builds the main-task list for the chapter stored in CurrMainTaskChapterNum, creating one cell
 * for each configured task of that chapter. Each new cell is appended under Content and then
 * moved, so claimable tasks sit at the top in config order, rewarded tasks stay at the bottom and
 * unfinished tasks fall between them. Disabling the page fires onTaskMainPageClose so listeners
 * can refresh their dots.
 */
using FindingLoveGame;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主线任务界面
/// </summary>
public class MainTskPageSc : MonoBehaviour
{
    private Transform content;
    private GameObject cell;

    private ResLoader mResLoader = ResLoader.Allocate();
    private void OnDestroy()
    {
        mResLoader.Recycle2Cache();
        mResLoader = null;
    }

    // Start is called before the first frame update
    private void Start()
    {
        content = transform.Find("SafeArea/Scroll View/Viewport/Content");


        cell = mResLoader.LoadSync<GameObject>("MainTaskCell");
        int rewardAbleCount = 0;
        int rewardedCount = 0;
        foreach (var item in TaskSlgtSc.Instance.MainTskCfgSons)
        {
            if (item.Value.CheckPoint == TaskSlgtSc.Instance.CurrMainTaskChapterNum)
            {
                GameObject newCell = Instantiate(cell, content);
                MainTskCellSc newScr = newCell.GetComponent<MainTskCellSc>();
                // Setting TaskId here fills in currStatus at once, before the cell's Start runs,
                // so the status can be read on the next line.
                newScr.TaskId = item.Value.Id;
                if (newScr.currStatus == MainTskCellSc.RewardStatus.RewardAble)
                {
                    // Claimable cells take the next top slot, so they keep their config order
                    // ahead of all other cells.
                    newScr.transform.SetSiblingIndex(rewardAbleCount);
                    rewardAbleCount += 1;
                }
                else if (newScr.currStatus == MainTskCellSc.RewardStatus.Rewarded)
                {
                    // Rewarded cells stay where Instantiate appended them, at the end.
                    rewardedCount += 1;
                }
                else
                {
                    // Puts the cell just above the rewarded block: with children [A, R] and one
                    // rewarded cell, appending U gives a count of 3 and an index of 3 - 1 - 1 = 1,
                    // producing [A, U, R].
                    newScr.transform.SetSiblingIndex(content.childCount - 1 - rewardedCount);
                }

            }
        }
    }

    private void OnDisable()
    {
        TaskSlgtSc.Instance.onTaskMainPageClose?.Invoke();
    }
    // Update is called once per frame
    private void Update()
    {
    }
}
