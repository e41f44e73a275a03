/*
 * Runs a rewarded-ad flow. ShowRewardAd stores the reward callback and ad type, shows a mask and
 * calls LoadRewardAd; when HotSwitch is false it runs the reward at once instead. OnAdClose and
 * OnError both wait one frame and then reset the stored callback and the RewardAble flag.
 */
using UnityEngine;

public class PangleSgltSc : MonoSingleton<PangleSgltSc>
{
    public static readonly string APP_ID = "YOUR_PANGLE_APP_ID";
    private System.Action currRewCall;
    private RewardAdType currAdType;
    public bool RewardAble;

    void Awake()
    {
    }

    static void callbackmethod(bool success, string message)
    {
        Debug.Log("````PangleSgltSc.Instance`````````````初始化``````" + success + "-----" + message);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void LoadRewardAd()
    {
    }

    public void ShowRewardAd(RewardAdType adType, System.Action rewardCall)
    {
        if (Singleton<OtherDataManager>.Instance.HotSwitch== false)
        {
            rewardCall();
            return;
        }

        currRewCall = rewardCall;
        currAdType = adType;
        MonoSingleton<Base.CommonUI>.Instance.ShowMaskUI();
        LoadRewardAd();
    }

    public void OnAdClose()
    {
        SomeUtils.WaitOneFrame(() =>
        {
            // The reward is granted only if RewardAble was set to true before the ad closed.
            if (RewardAble)
            {
                currRewCall();
            }
            reset();
        });
    }

    private void reset()
    {
        RewardAble = false;
        currRewCall = null;
    }

    public void OnError()
    {
        SomeUtils.WaitOneFrame(() =>
        {
            MonoSingleton<Base.CommonUI>.Instance.HideMaskUI();
            // On error the mask is hidden and a failure banner is shown, with no reward.
            MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("广告播放失败", false);
            reset();
        });
    }
}
