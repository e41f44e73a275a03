/*
 * Shows the current normal task's description and progress as current/target text and as a slider,
 * and shows a red dot once the count reaches the target. Clicking opens the normal task window;
 * Ins holds the most recently started instance.
 */
using FindingLoveGame;
using QFramework;
using Story;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 任务按钮组件
/// </summary>
public class TaskBtnSc : CommonUISc,IPointerClickHandler
{
    public static TaskBtnSc Ins;
    Text mTxt;
    Image mImage;
    Sprite unFinishS;
    Sprite finishS;
    Slider slider;

    // Start is called before the first frame update
    private void Start()
    {
        Ins = this;
        mTxt = transform.Find("Text").GetComponent<Text>();
        mImage = transform.GetComponent<Image>();
        slider = GetComponentInChildren<Slider>();
        UpdateView();
    }

    public override void UpdateView()
    {
        base.UpdateView();
        //文本设置
        int currentValue = this.GetModel<ITaskModel>().NormalTskDic.First().Value;
        int conditionNum = TaskSlgtSc.Instance.CurrNormalCfg.ConditionNum;
        mTxt.text = $"{TaskSlgtSc.Instance.CurrNormalCfg.Desc}{currentValue}/{conditionNum}";
        // The float cast keeps the fraction: 3 of 5 gives 0.6, while integer division would give
        // 0.
        slider.value = (float)currentValue / conditionNum;
        // The dot appears at or above the target, so 5/5 and 6/5 both show it.
        if (currentValue < conditionNum)
        {
            RedPointSc.Instance.HideRedPoint(transform);
        }
        else
        {
            RedPointSc.Instance.ShowRedPoint(transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        WindowManager.Instance.OpenWindow(WindowType.NormalTskWindow);
    }
}
