/*
 * Resident lobby window that pays idle earnings for watching a rewarded video. Awake caches the
 * player model, the gold-coin popup prefab and the scene's HangBtn, and OnEnable shows the
 * remaining count from HangNumber. After the ad, ReceiveAward puts a red point on HangBtn and
 * spawns the coin popup. It then credits four hours of the current per-second salary and takes one
 * from the hang count.
 */
using Base;
using FindingLoveGame;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using Story;

namespace Game.View
{
    public class HangWindow : BaseWindow
    {
        /// <summary>
        /// Copy of HangNumber.Value taken in OnEnable; the count text shows this value.
        /// </summary>
        private int _limit;

        private Transform _hangBtn;
        private Text _hangNumber;
        
        private GameObject _goldCoin;
        private IPlayerBaseModel mPlayerBaseModel;
        protected override void Awake()
        {
            base.Awake();
            mPlayerBaseModel = this.GetModel<IPlayerBaseModel>();
            _goldCoin = resLoader.LoadSync<GameObject>("GoldCoinWindow");
            // Searched over the whole scene by name rather than under this window; GameObject.Find
            // only sees active objects, so HangBtn must be active when Awake runs.
            _hangBtn = GameObject.Find("HangBtn").transform;
            _hangNumber = transform.Find("Panel/TextTips/Text").GetComponent<Text>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _limit = mPlayerBaseModel.HangNumber.Value;
            _hangNumber.text = _limit.ToString();
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_88", false);
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_89");
        }


        public HangWindow()
        {
            selfType = WindowType.HangWindow;
            scenesType = ScenesType.Lobby;
            resident = true;
            resName = "HangWindow";
            animType = AnimType.Scale;
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();

            for (int i = 0; i < buttonList.Length; ++i)
            {
                var item = buttonList[i];

                switch (item.name)
                {
                    case "BackBtn":
                        item.onClick.AddListener(() =>
                        {
                            Close(false);
                            // Closing through BackBtn hides the feed ad, while the ad-reward path
                            // closes without changing it.
                            this.GetSystem<IADSystem>().ShowFeedAdForVisibility(false);
                        });
                        break;
                    case "WatchAdBtn":
                        item.onClick.AddListener(() =>
                        {
                            System.Action action = () =>
                            {
                                ReceiveAward();
                                Close(false);
                            };

                            this.GetSystem<IADSystem>().ShowRewardVideoAd(action);
                        });
                        break;
                }
            }
        }

        private void ReceiveAward()
        {
            MonoSingleton<RedPointSc>.Instance.ShowRedPoint(_hangBtn, Vector3.zero);
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_90");

            Transform noticeStation = UIRoot.GetNoticeStation();
            GameObject openWindow = GameObject.Instantiate(_goldCoin, noticeStation);

            // Four hours of salary: per-second total × 4 × TheGameUtils.HourToSec, truncated by
            // the int cast; for example, a rate of 1.5 per second gives (int)(6 × HourToSec).
            int gold = (int) (MonoSingleton<JobSgltSc>.Instance.GetCurrPerSecTotalSalary * 4 * TheGameUtils.HourToSec);
            Debug.Log($"获得4小时收益，金币+{gold}");
            openWindow.GetComponent<GoldCoinTipWindow>().ShowGold($"+{gold}");

            this.GetSystem<IPlayerBaseSystem>().AddMoney(gold, false);
            this.SendCommand(new PlaySoundCommand(SoundType.GetAwardSound));

            this.GetSystem<IPlayerBaseSystem>().SubHangNumber(1);
            _hangNumber.text = _limit.ToString();
        }
    }
}
