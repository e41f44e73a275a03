/*
 * Shows an offline-earnings reward popup in the lobby and pays it out in one of three ways. The
 * back button closes it with nothing, the reward button pays the stored amount, and a rewarded
 * video ad pays double. The amount must be handed in through InitData, which also writes it to the
 * reward label, while OnEnable fills the tip with the maximum claimable hours. Every path ends in
 * closeFun, which credits money only when it is positive and then closes the window.
 */
using FindingLoveGame;
using QFramework;
using UnityEngine.UI;

namespace Game.View
{
    public class JobOffLineWindow: BaseWindow
    {
        /// <summary>
        /// Set only by InitData; it stays 0 if InitData is never called, so the reward button would
        /// then credit nothing.
        /// </summary>
        private int money;
        public JobOffLineWindow()
        {
            selfType = WindowType.JobOffLineWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "OffLineWin";
            animType= AnimType.Scale;
        }

        public void InitData(int _money)
        {
            money = _money;
            transform.Find("Panel/RewardTxt").GetComponent<Text>().text = money.ToString();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Integer division truncates, e.g. a limit of 7200 with 3600 per hour gives 2, while
            // 5400 would give 1.
            int hours = TheGameUtils.Work_Offline_Max_Limit / TheGameUtils.HourToSec;
            transform.Find("Panel/TipTxt").GetComponent<Text>().text = string.Format("离线最多可领取{0}小时", hours);
        }

        /// <summary>
        /// The default of 0 lets the back button close the window without paying anything.
        /// </summary>
        void closeFun(int money = 0)
        {
            //领取奖励
            if (money > 0)
            {
                this.GetSystem<IPlayerBaseSystem>().AddMoney(money, true);
            }
            Close(false);
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            foreach (var btn in buttonList)
            {
                switch (btn.name)
                {
                    case "BackBtn":
                        btn.onClick.AddListener(() =>
                        {
                            closeFun();
                        });
                        break;
                    case "WatchAdBtn":
                        btn.onClick.AddListener(() =>
                        {
                            System.Action action = () =>
                            {
                                adFun();
                            };
                            // The rewarded ad gets adFun as its callback, so the doubled payout
                            // and the sound depend on the ad system running that action.
                            this.GetSystem<IADSystem>().ShowRewardVideoAd(action);
                        });
                        break;
                    case "RewardBtn":
                        btn.onClick.AddListener(() =>
                        {
                            closeFun(money);
                            this.SendCommand(new PlaySoundCommand(SoundType.GetAwardSound));
                        });
                        break;
                }
            }
        }

        void adFun()
        {
            closeFun(money * 2);
            this.SendCommand(new PlaySoundCommand(SoundType.GetAwardSound));
        }

    }
}
