/*
 * Drives the tutorial overlay, which is made of a mask, a hint character and a hand animation
 * placed over the control being taught. Show, setUI and ShowSpineHand present a step, and Hide
 * parks the overlay. Clicks on the overlay go back to GuideSgltSc.OnClk. The canvas order is kept
 * a fixed step above GuideSgltSc's uiCanvas, so the two layer methods decide whether the taught
 * control can be reached through the overlay.
 */
using QFramework;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideLayerSc : UnityEngine.MonoBehaviour, IPointerClickHandler
{

    Transform mGuideMask;
    Canvas mCanvas;
    Transform boy;
    Transform handSpine;
    /// <summary>
    /// 引导文本
    /// </summary>
    public Transform GuideTxt;

    private Vector3 boyPos;
    /// <summary>
    /// Child paths are fixed, so renaming any of these objects in the prefab leaves its field null.
    /// boyPos keeps the hint character's starting spot, which guide 7 restores.
    /// </summary>
    void Awake()
    {
        mGuideMask = transform.Find("GuideMask");
        mCanvas = GetComponent<Canvas>();
        boy = transform.Find("GuidePre_1/xinshouzhiyin_boy");
        handSpine = transform.Find("GuidePre_1/GuideSpine");
        GuideTxt = transform.Find("GuidePre_1/xinshouzhiyin_boy/TxtImg/GuideTxt");
        boyPos = boy.localPosition;
    }
    /// <summary>
    /// 按钮高于引导模块
    /// </summary>
    public void ChangeLayerToHideBtn()
    {
        // Both layer methods offset from uiCanvas's order, so this layer follows that canvas when
        // it moves; this one uses +3 and ChangeLayerToShowBtn uses +1.
        mCanvas.sortingOrder = MonoSingleton<GuideSgltSc>.Instance.uiCanvas.sortingOrder + 3;
    }
    /// <summary>
    /// 按钮不可用，不能点击
    /// </summary>
    public void ChangeLayerToShowBtn()
    {
        mCanvas.sortingOrder = MonoSingleton<GuideSgltSc>.Instance.uiCanvas.sortingOrder + 1;
    }

    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// 显示手势动画
    /// </summary>
    public void ShowSpineHand()
    {
        YUtils.SomeExFun.MyShow(GetComponentInChildren<GuideSpineSc>().transform);
        YUtils.SomeExFun.MyHide(GetComponentInChildren<WordHandSc>().transform);
        // When the step is not forced, the mask is hidden so the rest of the UI stays clickable; a
        // forced step keeps the mask shown.
        if (!Convert.ToBoolean(MonoSingleton<GuideSgltSc>.Instance.currGuideCfg.Force))
        {
            removeMask();
        }
        this.ChangeLayerToShowBtn();
    }
    /// <summary>
    /// 没点击引导之前也能点击按钮
    /// </summary>
    void removeMask()
    {
        YUtils.SomeExFun.MyHide(mGuideMask);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        // Show also re-shows the mask, which undoes any earlier removeMask.
        transform.SetParent(UIRoot.noticestation);
        YUtils.SomeExFun.MyShow(transform);
        YUtils.SomeExFun.MyShow(mGuideMask);
    }
    /// <summary>
    /// 隐藏引导
    /// </summary>
    public void Hide()
    {
        transform.SetParent(UIRoot.recyclePool);
        YUtils.SomeExFun.MyHide(transform);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 触摸到引导图层，则不会结束当前执行指引
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        MonoSingleton<GuideSgltSc>.Instance.OnClk();
    }

    public void setUI(int guideId, Transform ts)
    {
        var needNewPos = false;
        if (ts != null)
        {
            // For an object named OneBtn, the hand targets its parent instead and sits 80 units
            // higher.
            if (ts.name == "OneBtn")
            {
                ts = ts.parent;
                needNewPos = true;
            }
            // ts.localPosition is taken into world space through the hand's parent, then into ts's
            // own space. The negated result becomes the hand's local position.
            var pos = handSpine.parent.TransformPoint(ts.localPosition);
            var pos2 = ts.InverseTransformPoint(pos);
            Log.I("ts.localPosition.y{0}", ts.localPosition.y);
            if (needNewPos)
            {
                handSpine.localPosition = new Vector3(-pos2.x, -pos2.y+80, pos2.z);
            }
            else
            {
                handSpine.localPosition = new Vector3(-pos2.x, -pos2.y, pos2.z);
            }
        }

        // Cases 2 and 9 add 200 to the character's current y, so repeated calls keep raising it.
        // Cases 3 to 6 place it relative to the hand: for example, a hand y of -100 gives a
        // character y of 200 in cases 3 and 4.
        switch (guideId)
        {
            case 2://开始游戏
                boy.localPosition = new Vector3(boy.localPosition.x, boy.localPosition.y + 200, boy.localPosition.z);
                break;
            case 3://点击任务
                boy.localPosition = new Vector3(boy.localPosition.x, handSpine.localPosition.y + 300, boy.localPosition.z);
                break;
            case 4://点击手
                boy.localPosition = new Vector3(boy.localPosition.x, handSpine.localPosition.y + 300, boy.localPosition.z);
                break;
            case 5://点击愤怒
                boy.localPosition = new Vector3(boy.localPosition.x, handSpine.localPosition.y - 200, handSpine.localPosition.z);
                break;
            case 6://点击击打
                boy.localPosition = new Vector3(boy.localPosition.x, handSpine.localPosition.y + 400, handSpine.localPosition.z);
                break;
            case 7:
                boy.localPosition = boyPos;
                break;
			case 8:
                boy.gameObject.SetActive(false);
                handSpine.gameObject.SetActive(false);
                // Returning here skips the reactivation below, so guide 8 leaves both objects
                // hidden; any other id, whether listed or not, shows both.
                return;
		case 9:
                boy.localPosition = new Vector3(boy.localPosition.x, boy.localPosition.y + 200, boy.localPosition.z);
                break;
        }

        handSpine.gameObject.SetActive(true);
        boy.gameObject.SetActive(true);
    }
}
