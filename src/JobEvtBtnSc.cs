/*
 * Pooled bubble button for a random job event. JobSgltSc creates three of them and hides them
 * outside the layout, then calls show with an event config whenever an event is rolled or
 * restored. Showing an event counts toward the daily total and plays an elastic slide-in for the
 * icon. Clicking plays an interstitial ad, then opens JobEvtWindow for the held event and sends a
 * tracking point chosen by the event id.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QFramework;
using FindingLoveGame;
using YUtils;
using Common;
using Common.EventManager;
using Game.View;
using Base;
using static SomeUtils;
using static Utils.TimeUtils.TimeHelper;
using Spine.Unity;
using DG.Tweening;

public class JobEvtBtnSc : AbstractFindLoveGameController, IPointerClickHandler
{
    private LayoutElement layout;
    public EventCfgSon ecs;
    private Image IconImg;

    /// <summary>
    /// Components are cached in OnEnable because JobSgltSc calls hide right after Instantiate,
    /// before Start would run.
    /// </summary>
    private void OnEnable()
    {
        layout = GetComponent<LayoutElement>();
        IconImg = transform.Find("IconImg").GetComponent<Image>();
    }

    private void Start()
    {

    }

    /// <summary>
    /// The hidden state is stored in LayoutElement.ignoreLayout, which IsHiding reads, and the
    /// button is moved to OUT_VECT.
    /// </summary>
    public void hide()
    {
        layout.ignoreLayout = true;
        transform.position = OUT_VECT;
    }

    public bool IsHiding => layout.ignoreLayout;

    public void show(EventCfgSon _ecs)
    {
        ecs = _ecs;
        layout.ignoreLayout = false;
        // This also runs for events restored at startup; JobSgltSc resets the counter afterwards
        // if a new day has begun.
        this.GetModel<IWorkModel>().DailyJobEvtTimes.Value++;
        IconImg.sprite = mResLoader.LoadSync<Texture2D>(_ecs.Event_Icon??"").CreateSprite();

        YUtils.SomeExFun.MyHide(IconImg.transform);
        // The position is read one frame later so the layout has placed the icon. The sequence
        // then jumps it 50 units right, restores its scale and slides it back over 0.8 s.
        SomeUtils.WaitOneFrame(() =>
        {
            var finalVect = IconImg.transform.localPosition;
            int moveXI = 50;
            IconImg.transform.DOMoveX(finalVect.x + moveXI, 0f);
            DG.Tweening.Sequence s = DG.Tweening.DOTween.Sequence();
            var t1 = IconImg.transform.DOLocalMoveX(finalVect.x + moveXI, 0f);
            var t2 = IconImg.transform.DOScale(Vector3.one, 0f);
            var t3 = IconImg.transform.DOLocalMoveX(finalVect.x, 0.8f).SetEase(DG.Tweening.Ease.OutElastic);
            s.Append(t1);
            s.Append(t2);
            s.Append(t3);
        });
    }
    ResLoader mResLoader = ResLoader.Allocate();
    private void OnDestroy()
    {
        mResLoader.Recycle2Cache();
        mResLoader = null;
    }

    private void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {

        RewardListener.CloseCallBack = () =>
        {
            this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true, null);
        };
        // The window opens only when the ad calls back, and it uses whatever ecs holds at that
        // moment.
        Action finishCB = () =>
        {
            ((JobEvtWindow)MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.JobEvtWindow)).InitData(ecs);

        };
        this.GetSystem<IADSystem2>().ShowInterstitialAd(finishCB);
        // 行业上报购物类埋点
        switch (ecs.Event_ID)
        {
            case 101:
            case 102:
            case 103:
                this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_84", true);
                break;

            case 104:
            case 105:
            case 106:
            case 107:
            case 108:
            case 109:
            case 110:
            case 111:
            case 112:
            case 113:
                this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_91", true);
                break;

            case 114:
            case 115:
            case 116:
            case 117:
            case 118:
                this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_81", true);
                break;

        }
    }
}
