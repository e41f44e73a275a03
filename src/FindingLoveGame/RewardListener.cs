/*
 * Handles ad callbacks whose tips string carries an ECAdType code, and turns them into one-shot
 * static actions. Callers set RewardEvent, WillShowEvent, ErrorCallBack or CloseCallBack before an
 * ad is shown. Each handler invokes the matching action and then sets it to null, so it fires at
 * most once per assignment. The class also shows a splash ad when the app returns to the
 * foreground after a configured gap, and it schedules one reload of a failed full-screen or reward
 * video.
 */
using System;
using JEngine.Core;
using QFramework;
using Utils.TimeUtils;
using ShootingEditor2D;
using UnityEngine;
namespace FindingLoveGame
{
    public class RewardListener : MonoBehaviour, IController
    {
        public static Action RewardEvent;
        public static Action WillShowEvent;
        public static Action ErrorCallBack;
        public static Action CloseCallBack;
        /// <summary>
        /// Static retry budget shared by all instances; nothing in this class refills it, so only
        /// the first load failure triggers a reload.
        /// </summary>
        static int reloadTime = 1;
        void Awake()
        {
            // Sets up Loom, which the handlers use to queue work onto the main thread.
            Loom.Initialize();
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if(pauseStatus)
            {
                Log.I("进入后台");
            }
            else
            {
                Log.I("进入前台");
                // The resume splash needs both the server flag k01 and canSplash, which
                // OnReceiveAdDidClose sets to true.
                if(!this.GetSystem<IADSystem2>().k01 || !this.GetSystem<IADSystem2>().canSplash){
                    return;
                }
                // The last saved time, read as an int, is compared with the current timestamp
                // against k03. Example: last 1000, now 1400 and k03 300 give a gap of 400, which
                // is more than 300, so the splash shows.
                var lastSaveTime = this.GetSystem<IPlayerBaseSystem>().GetLastTime().ToInt();
                var currTime = QFramework.TimeUtil.GetTimeStamp(true);
                Log.I(lastSaveTime + "------------" + currTime);
                var cdTime = this.GetSystem<IADSystem2>().k03;
                if (currTime - lastSaveTime > cdTime)
                {
                    // 直接弹出
                    Log.I("展示开屏广告！！！！");
                    // 调起开屏广告
                    this.GetSystem<IADSystem>().ShowSplash();
                }
            }
        }

        /// <summary>
        /// tips: 0为激励视频，1为穿山甲插屏，2为牛图插屏，3为开屏，4为普通banner，5为激励插屏，6:心跳banner 7:精品原生插屏(不支持去任务)，8:全屏视频广告位,9:精品推荐流,10:普
        /// </summary>
        public void OnReceiveAdDidFailWithError(string tips)
        {
            Log.I(string.Format("广告加载失败回调: {0}", GetAdType(tips)));

            // Callbacks may arrive off the main thread, so ErrorCallBack is raised through Loom on
            // the main thread.
            Loom.QueueOnMainThread(obj =>{
                errMsg(obj);
            },tips);
            // Reloads happen only while reloadTime is positive, and the first failure uses up the
            // budget.
            if( reloadTime > 0){
                reloadTime -- ;
                // On a FullVideo failure, ErrorCallBack is invoked and cleared right away, so the
                // queued errMsg finds nothing to call unless a new action is set. The load is then
                // retried after a delay of 3.
                if(GetAdType(tips) == ECAdType.FullVideo){
                    Action reloadFullVideo = ()=>{
                        this.GetSystem<IADSystem>().LoadFullVideoAd();
                    };
                    ErrorCallBack?.Invoke();
                    ErrorCallBack = null;
                    this.GetSystem<ITimeSystem>().AddDelayTask(3, reloadFullVideo);
                }else if(GetAdType(tips) == ECAdType.RewardVideo){
                    Action reloadRewardVideo = ()=>{
                        this.GetSystem<IADSystem>().LoadRewardVideoAd();
                    };
                    this.GetSystem<ITimeSystem>().AddDelayTask(3, reloadRewardVideo);
                }
                
            }
            
        }


        /// <summary>
        /// tips: 0为激励视频，1为插屏视频，2为普通banner，3为激励插屏，6:心跳banner 默认为0
        /// </summary>
        public void OnReceiveAdDidClose(string tips)
        {
            // Closing any ad re-enables the resume splash.
            this.GetSystem<IADSystem2>().canSplash = true;
            Debug.Log(string.Format("广告关闭回调: {0}", GetAdType(tips)));
            // Closing an Interstitial releases CloseCallBack, while closing a FullVideo releases
            // ErrorCallBack.
            if(GetAdType(tips) == ECAdType.Interstitial){
                CloseCallBack?.Invoke();
                CloseCallBack= null;
            }else if(GetAdType(tips) == ECAdType.FullVideo){
                ErrorCallBack?.Invoke();
                ErrorCallBack = null;
            }
        }

        /// <summary>
        /// tips: 0为激励视频，3为激励插屏
        /// </summary>
        public void OnReceiveAdReward(string tips)
        {
            Debug.Log(string.Format("激励视频奖励: {0}", GetAdType(tips)));
            // Only a RewardVideo grants the reward, and it also clears the error and close actions
            // so they can't fire for this ad as well.
            if (GetAdType(tips) == ECAdType.RewardVideo){
                RewardEvent?.Invoke();
                RewardEvent = null;
                ErrorCallBack = null;
                CloseCallBack = null;
            }
        }
        

        /// <summary>
        /// 广告展示回调，不止被调用一次
        /// 记得检查一下当前展示的广告类型 `GetAdType`
        /// </summary>
        // eg: 主界面点击激励视频，有缓存，直接展示，播放视频过程中，自动切到后台，再切回来，该回调方法会被调用1+]..N..[+1次
        // eg: 主界面点击激励视频，无缓存，loading菊花出现，广告展示，播放视频过程中，自动切到后台，再切回来，该回调方法会被调用1+]..N..[+1次
        // eg: p.s..N..指具体次数，和播放过程中切换次数有关，最少切1次，最多切N次
        public void OnReceiveAdWillShow(string tips)
        {
            // Can be called several times per ad, as noted above; WillShowEvent fires once and is
            // cleared.
            Debug.Log(string.Format("广告展示回调，banner可能会多次回调: {0}", GetAdType(tips)));
            // Handled on the main thread through Loom. Msg clears WillShowEvent, so repeat
            // callbacks for the same ad find nothing to invoke.
            Loom.QueueOnMainThread(obj =>{
                Msg(obj);
            },tips);
        }
        /// <summary>
        /// arg carries the tips string but is not read.
        /// </summary>
        public void Msg(object arg)
		{
			WillShowEvent?.Invoke();
			WillShowEvent = null;
		}
        public void errMsg(object arg)
		{
			ErrorCallBack?.Invoke();
			ErrorCallBack = null;
		}
        /// <summary>
        /// 点击了广告
        /// 7.21默认都有一个点击已展示的banner，实际有效的点击banner回调为点击了加载中广告或聚合方方面面的广告
        /// </summary>
        public void OnReceiveAdClick(string tips)
        {
            Debug.Log(string.Format("广告点击回调: {0}", GetAdType(tips)));
        }

        /// <summary>
        /// Casts the numeric tips string to ECAdType; a string that isn't a number makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public ECAdType GetAdType(string tips)
        {
            return (ECAdType)Convert.ToInt32(tips);
        }
        public QFramework.IArchitecture GetArchitecture()
        {
            return FindingLoveGame.Interface;
        }
    }
}
