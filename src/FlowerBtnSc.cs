using EnhancedUI.EnhancedScroller;
using FindingLoveGame;
using QFramework;
using Story;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FlowerBtnSc : AbstractFindLoveGameController,IPointerClickHandler
{
    Transform SpecialRedPoint;
    ChapterPageCellView cpc;
    // Start is called before the first frame update
    void Start()
    {
        SpecialRedPoint = transform.Find("SpecialRedPoint");
        cpc = transform.parent.GetComponent<ChapterPageCellView>();
        updateRed();
    }


    private void updateRed()
    {
        foreach (var item in TaskSlgtSc.Instance.MainTskCfgSons)
        {
            // Only tasks of this cell's chapter count; the dot is placed at SpecialRedPoint's
            // local position.
            if (item.Value.CheckPoint == cpc.Info.Id && item.Value.Star <= cpc.SumNum && this.GetModel<ITaskModel>().MainTskRewardedIds.IndexOf(item.Value.Id) < 0)
            {
                RedPointSc.Instance.ShowRedPoint(transform, SpecialRedPoint.localPosition);
                return;
            }
        }
        RedPointSc.Instance.HideRedPoint(transform);
    }

    // MainTskPageSc invokes onTaskMainPageClose in its OnDisable, so the dot refreshes after the
    // task page closes; a cell the scroller recycles listens again when it is enabled again.
    private void OnEnable()
    {
        TaskSlgtSc.Instance.onTaskMainPageClose += updateRed;
    }

    private void OnDisable()
    {
        TaskSlgtSc.Instance.onTaskMainPageClose -= updateRed;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        int chapter = transform.parent.GetComponent<ChapterPageCellView>().Info.Id;
        TaskSlgtSc.Instance.CurrMainTaskChapterNum  = chapter;
        // MainTskPageSc reads the chapter and the cells read the flower total when built, so both
        // must be set before the window opens.
        TaskSlgtSc.Instance.CurrTotalFlowerNum = cpc.SumNum;
        WindowManager.Instance.OpenWindow(WindowType.MainTskWindow);
    }
}
