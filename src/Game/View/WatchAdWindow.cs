/*
 * Offer to watch a rewarded video ad for strength. On enable it reports a tracking event and shows
 * the strength amount with a discount badge. Watching the ad runs rewardFun as the ad system's
 * callback. rewardFun reports an event, adds strength through the StrengthGOSc singleton (doubled
 * while bonus uses remain), bumps the daily use count and closes. Every tracking call picks its
 * event by comparing DailyBuyStrenTimes with MAX_BUY_STREN_TIME.
 */
using UnityEngine;
using Common;
using Common.EventManager;
using static Common.Constant;
using FindingLoveGame;
using QFramework;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using YUtils;

namespace Game.View
{
    public class WatchAdWindow : BaseWindow
    {
          public WatchAdWindow()
        {
            selfType = WindowType.WatchAdWindow;
            scenesType = ScenesType.Lobby;
            resident = true;
            resName = "WatchAdWindow";
            animType = AnimType.Scale;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_76",true);
            // The label always shows the undoubled ADD_STREN_NUM, followed by a fixed suffix.
            transform.Find("Panel/Box/TextAdd").GetComponent<Text>().text = 
                $"+{TheGameUtils.ADD_STREN_NUM}体力";
            // The discount badge is hidden once the daily bonus uses are spent, and shown again
            // while uses remain (after the daily reset).
            if (TheGameUtils.PBM.DailyBuyStrenTimes.Value >= TheGameUtils.MAX_BUY_STREN_TIME)
            {
                transform.Find("Panel/Box/TextAdd/Discount").MyHide();
            }
            else
            {
                transform.Find("Panel/Box/TextAdd/Discount").MyShow();
            }
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            foreach (var button in buttonList)
            {
                string buttonName = button.name;
                switch (buttonName)
                {
                    case ButtonName.BackBtn://返回按钮
                        button.onClick.AddListener(() =>
                        {
                            Close();
                            // The event is chosen after Close: one name while DailyBuyStrenTimes
                            // is below MAX_BUY_STREN_TIME, another once it reaches it.
                            if (TheGameUtils.PBM.DailyBuyStrenTimes.Value < TheGameUtils.MAX_BUY_STREN_TIME)
                            {
                                this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_78", true);
                            }
                            else
                            {
                                this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_80", true);
                            }
                        });
                        break;
                    
                    case ButtonName.WatchAdBtn:
                        button.onClick.AddListener(() =>
                        {
                            System.Action tmpFun = () =>
                            {
                                rewardFun();
                            };
                            // Strength is granted only through this callback; nothing in the
                            // button handler grants it directly.
                            this.GetSystem<IADSystem>().ShowRewardVideoAd(tmpFun);
                        });
                        break;
                }
            }
        }

        private void rewardFun()
        {
            // The count is checked before it is incremented, so this event and the doubling below
            // both describe the use being granted now.
            if (TheGameUtils.PBM.DailyBuyStrenTimes.Value < TheGameUtils.MAX_BUY_STREN_TIME)
            {
                this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_77", true);
            }
            else
            {
                this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_79", true);
            }
            // With no StrengthGOSc instance, nothing is granted and the daily count is not
            // incremented, but the window still closes.
            if (MonoSingleton<StrengthGOSc>.Instance)
            {
                int tmpInt = TheGameUtils.ADD_STREN_NUM;
                // For example, if ADD_STREN_NUM were 5 and MAX_BUY_STREN_TIME 3, uses 0, 1 and 2
                // each add 10, and from the fourth ad on each adds 5. The count is incremented
                // only after the strength change and its UpdateStrength message.
                tmpInt = TheGameUtils.PBM.DailyBuyStrenTimes.Value < TheGameUtils.MAX_BUY_STREN_TIME ? tmpInt * 2 : tmpInt;
                MonoSingleton<StrengthGOSc>.Instance.changeStrenNum(tmpInt);
                EventManager.SendMessage(EventName.UpdateStrength);
                TheGameUtils.PBM.DailyBuyStrenTimes.Value++;
            }
            else
            {
                Debug.Log("StrengthGOSc实例不存在");
            }
            Close();
        }
    }
}
