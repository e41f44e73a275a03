/*
 * Shows the stamina count and the time left to the next point on the TimeTxt child. It refreshes
 * whenever StrengthGOSc sends UpdateStrenView while the object is enabled. Clicking it sets what
 * runs when the reward listener closes, then shows an interstitial ad whose callback opens the
 * watch-ad window.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.EventManager;
using DG.Tweening;
using FindingLoveGame;
using Game.View;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using YUtils;
using Image = UnityEngine.UI.Image;

public class StrengthUISc : MonoBehaviour, IPointerClickHandler, IController
{
    private Text timeTxt;
    int totalTime = 60;
    private int currStrenNum;

    private void OnEnable()
    {
        timeTxt = transform.Find("TimeTxt").gameObject.GetComponent<Text>();
        // Draws at once only if the stamina data is ready; otherwise the first event draws it.
        if (MonoSingleton<StrengthGOSc>.Instance.haveInited)
        {
            UpdateView();
        }

        EventManager.AddListener(Constant.EventName.UpdateStrenView, evtUpdate);
    }

    private void evtUpdate(EventMsg em)
    {
      UpdateView();
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(Constant.EventName.UpdateStrenView, evtUpdate);
    }

    // Use this for initialization
    private void Start()
    {
    }


    public void UpdateView()
    {
        var sgltSc = MonoSingleton<StrengthGOSc>.Instance;
        // Time left is the recovery rate minus the counted seconds, shown as minutes and seconds,
        // e.g. 300 and 125 give 175, shown as 02:55; at full stamina the time is blank.
        var leftTime = TheGameUtils.Vitality_Recover_Rate - sgltSc.StrenCountTime;
        var timeStr = $"{leftTime / 60:d2}:{leftTime % 60:d2}";
        if (sgltSc.CurrStrenNum == sgltSc.MaxStrenNum)
        {
            timeStr = "";
        }

        timeTxt.text = sgltSc.CurrStrenNum + "\n " + timeStr;
    }


    /// <summary>
    /// Counts down its own local value from totalTime; at zero it adds a point and restarts from
    /// the recovery rate while below the maximum.
    /// </summary>
    private IEnumerator PerSecFun()
    {
        while (totalTime >= 0)
        {
            print("PerSecFun");
            yield return new WaitForSeconds(1);
            totalTime--;
            var timeStr = $"{totalTime / 60:d2}:{totalTime % 60:d2}";
            if (totalTime == 0)
            {
                if (currStrenNum < TheGameUtils.Max_Vitality)
                {
                    currStrenNum++;
                    totalTime = TheGameUtils.Vitality_Recover_Rate;
                }
                else
                {
                    timeStr = "";
                }
            }

            timeTxt.text = currStrenNum + " " + timeStr;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        
        // Set before the ad is shown: when the reward listener closes, the feed ad is shown again.
        RewardListener.CloseCallBack  = () =>
        {
            this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true, null);
        };
        this.GetSystem<IADSystem2>().ShowInterstitialAd(() =>
        {
           MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.WatchAdWindow);
        });
    }


    public IArchitecture GetArchitecture()
    {
        return FindingLoveGame.FindingLoveGame.Interface;
    }
}
