using System;
using LitJson;
using QFramework;

namespace FindingLoveGame
{
	/// <summary>
	/// Contract for ad display and analytics. Each Show method takes an optional callback, and each
	/// visibility flag toggles one ad format on or off.
	/// </summary>
	public interface IADSystem : ISystem
	{
        /// <summary>
        /// 展示一个视频图标按钮
        /// </summary>
        void ShowFeedAdForVisibility(bool isVisibility, Action cb = null);
        /// <summary>
        /// 加载全屏视频
        /// </summary>
        void LoadFullVideoAd();
        /// <summary>
        /// 展示一个全屏视频
        /// </summary>
        void ShowFullVideoAd(Action cb = null);
        /// <summary>
        /// 加载激励视频
        /// </summary>
        void LoadRewardVideoAd();
        /// <summary>
        /// 展示一个激励视频
        /// </summary>
        /// <param name="cb">回调函数</param>
        void ShowRewardVideoAd(Action cb = null);
        /// <summary>
        /// 展示一个插屏
        /// </summary>
        void ShowInterstitialAd(Action cb = null);
        /// <summary>
        /// 展示一个横幅
        /// </summary>
        void ShowBannerAdForVisibility(bool isVisibility);
        /// <summary>
        /// 展示一个信息流
        /// </summary>
        void ShowInfeedAdForVisibility(bool isVisibility, Action cb = null);
        /// <summary>
        /// 记录事件
        /// </summary>
        /// <param name="eventId">事件ID</param>
        void OnEvent(string eventId);
        /// <summary>
        /// 获取渠道
        /// </summary>
        /// <returns></returns>
        string GetChannelId();
        /// <summary>
        /// 展示开屏
        /// </summary>
        void ShowSplash();
    }

    /// <summary>
    /// Second ad contract that repeats the Show methods of IADSystem and adds state properties.
    /// </summary>
    public interface IADSystem2 : ISystem
    {
        /// <summary>
        /// JsonData comes from LitJson.
        /// </summary>
        JsonData PData { get; set; }
        bool a01 { get; set; }
        bool a02 { get; set; }
        bool a14 { get; set; }
        float j07 { get; set; }
        float j08 { get; set; }
        float c02 { get; set; }
        float c03 { get; set; }
        float q01 { get; set; }
        float q02 { get; set; }
        bool k01 { get; set; }
        float k03 { get; set; }
        object sookie { get; set; }
        bool canSplash { get; set; }
        void ShowFeedAdForVisibility(bool isVisibility, Action cb = null);
        void ShowFullVideoAd(Action cb = null);
        void ShowRewardVideoAd(Action cb = null);
        void ShowInterstitialAd(Action cb = null);
        void ShowBannerAdForVisibility(bool isVisibility);
        void ShowInfeedAdForVisibility(bool isVisibility, Action cb = null);
    }
    
}
