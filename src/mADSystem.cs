/*
 * Wraps the IADSystem ad service with pacing and delays. Full-screen video and interstitial
 * requests must pass checkFullAdTime, and full, reward and interstitial shows can be postponed
 * through ITimeSystem by their delay settings. A request refused by pacing calls its callback at
 * once. Several show methods store their callback as RewardListener.ErrorCallBack, which is a
 * single static slot, so the latest such call replaces any earlier one. canSplash is set on init
 * and cleared when a full or reward video is requested.
 */
using QFramework;
using System;
using FindingLoveGame;
using UnityEngine;
using ShootingEditor2D;
using LitJson;
using Object = UnityEngine.Object;

public class mADSystem : AbstractSystem, IADSystem2
{

    public JsonData PData { get; set; }
	
    public bool a01 { get; set; }

    public bool a02 { get; set; }

    public bool a14 { get; set; }

    public float j07 { get; set; }
    public float j08 { get; set; }

    public float c02 { get; set; }
    public float c03 { get; set; }
    public float q01 { get; set; }
    public float q02 { get; set; }
    public bool k01 { get; set; }
    public float k03 { get; set; }
    public bool canSplash { get; set; }

    private long RewardVideoDLastTime = 1000000000;

    public int NativeAdRefresh = 2;

    /// <summary>
    /// Last-show stamps start at 1000000000, so the first check passes only once now is at least
    /// the interval past that starting value.
    /// </summary>
    private long InterstitialADLastTime = 1000000000;
    private long FullADLastTime = 1000000000;

    /// <summary>
    /// Defaults are set in code here, and OnInit also starts loading the full-screen and reward
    /// videos.
    /// </summary>
    protected override void OnInit()
    {
        Log.I("Start Running ADSystem2");
        a01 = true;
        a02 = true;
        a14 = true;
        j07 = 1; //手动加载广告间隔
        j08 = 0; //视频广告延迟时间
        c02 = 20; // 智能插屏广告展示间隔
        c03 = 0; //插屏广告展示延迟时间
        q01 = 60; // 全屏广告展示间隔
        q02 = 0; //全屏广告展示延迟时间
        k03 = 15; // 原生插屏广告再请求间隔
        k01 = true; // 原生插屏广告再请求总开关
        this.GetSystem<IADSystem>().LoadFullVideoAd();
        this.GetSystem<IADSystem>().LoadRewardVideoAd();

        canSplash = true;
    }

    public void ShowFeedAdForVisibility(bool isVisibility, Action cb = null)
    {
        Log.I("ShowFeedAdForVisibility");
        this.GetSystem<IADSystem>().ShowFeedAdForVisibility(isVisibility, cb);
        this.setErrorCallBack(cb);
    }

    public void ShowFullVideoAd(Action cb = null)
    {
        // The check records the show time as soon as it passes, so a pacing slot is used up even
        // if the ad later fails.
        var canShow = checkFullAdTime(ECAdType.FullVideo);
        Log.I("ShowFullVideoAd =============>{0}", canShow);
        if (!canShow)
        {
            cb?.Invoke();
            return;
        }
        canSplash = false;
        // In the delayed path, the error callback is stored only when the task runs, not when it
        // is scheduled.
        if (this.q02 > 0)
        {
            Action task = () =>
            {
                Log.I("delaytask ShowFullVideoAd 执行！ 延迟：{0}", this.q02);
                this.GetSystem<IADSystem>().ShowFullVideoAd(cb);
                this.setErrorCallBack(cb);
            };
            this.GetSystem<ITimeSystem>().AddDelayTask(this.q02, task);
        }
        else
        {
            Log.I("不延迟执行showFull");
            this.GetSystem<IADSystem>().ShowFullVideoAd(cb);
            this.setErrorCallBack(cb);
        }
    }
    /// <summary>
    /// Reward videos skip pacing and never set the error callback; only j08 delays them.
    /// </summary>
    public void ShowRewardVideoAd(Action cb = null)
    {
        canSplash = false;
        if (this.j08 > 0)
        {
            Action action = () =>
            {
                Log.I("delaytask=============> 延迟：" + this.j08);
                this.GetSystem<IADSystem>().ShowRewardVideoAd(cb);
            };
            this.GetSystem<ITimeSystem>().AddDelayTask(this.j08, action);
        }
        else
        {
            this.GetSystem<IADSystem>().ShowRewardVideoAd(cb);
        }
    }

    /// <summary>
    /// Unlike full videos, interstitials leave canSplash unchanged.
    /// </summary>
    public void ShowInterstitialAd(Action cb = null)
    {
        Log.I("展示插屏广告！");
        if (!checkFullAdTime(ECAdType.Interstitial))
        {
            cb?.Invoke();
            return;
        }
        if (this.c03 > 0)
        {

            Action task = () =>
            {
                Log.I("delayTask展示插屏广告  执行！！！！！延迟： {0} ", this.c03);
                this.GetSystem<IADSystem>().ShowInterstitialAd(cb);
            };

            this.GetSystem<ITimeSystem>().AddDelayTask(this.c03, task);
        }
        else
        {
            this.GetSystem<IADSystem>().ShowInterstitialAd(cb);
        }
    }

    public void ShowBannerAdForVisibility(bool isVisibility)
    {
        this.GetSystem<IADSystem>().ShowBannerAdForVisibility(isVisibility);
    }

    public void ShowInfeedAdForVisibility(bool isVisibility, Action cb = null)
    {
        this.GetSystem<IADSystem>().ShowInfeedAdForVisibility(isVisibility, cb);
        this.setErrorCallBack(cb);
    }

    public object sookie { get; set; } = new object();

    public enum ECAdType
    {
        Banner = 0,
        Interstitial = 1,
        Splash = 2,
        RewardVideo = 3,
        FullVideo = 4,
        Infeed = 5,
        Native = 6,
        Feed = 7
    }

    /// <summary>
    /// Uses the nested ECAdType. Only FullVideo and Interstitial are paced, and every other type
    /// returns false. For example, with q01 at 60 and the last show at 1000, a now of 1059 gives 59
    /// and is refused; a now of 1060 passes and becomes the new last time.
    /// </summary>
    public bool checkFullAdTime(ECAdType type)
    {
        Log.I("checkFullAdTime");
        var now = QFramework.TimeUtil.GetTimeStamp(true);
        Log.I($"{FullADLastTime} / {now}");
        Log.I($"{type}/" + FindingLoveGame.ECAdType.FullVideo);
        if (type == ECAdType.FullVideo)
        {
            var deltaTime = now - FullADLastTime;
            Log.I("deltaTime {0}, {1}, {2}", deltaTime, FullADLastTime, q01);
            if (deltaTime >= q01)
            {
                FullADLastTime = now;
                return true;
            }
            return false;
        }
        else if (type == ECAdType.Interstitial)
        {
            var deltaTime = now - InterstitialADLastTime;
            Log.I("deltaTime {0}, {1}, {2}", deltaTime, InterstitialADLastTime, c02);
            if (deltaTime >= c02)
            {
                InterstitialADLastTime = now;
                return true;
            }
            return false;
        }

        return false;
    }

    public void setErrorCallBack(Action cb)
    {
        // Each call overwrites the previous callback, and passing null clears it.
        RewardListener.ErrorCallBack = cb;
    }


    private void sendHttpReq()
    {
    }
}
