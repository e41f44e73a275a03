/*
 * Lobby window shown after a story level is failed. Opening it plays the fail sound and logs
 * analytics, and each of its buttons (skip, retry, back home) uploads its own analytics point.
 * Skip and retry both need at least 1 strength; with less, they show an interstitial ad that leads
 * to WatchAdWindow and do nothing else. Skip also costs a rewarded video, whose callback fires
 * SkipEvent, while retry fires AgainEvent directly. The opener assigns those delegates and calls
 * SetData.
 */
using System.Linq;
using FindingLoveGame;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using Story;

namespace Game.View
{
    public class FailWindow : BaseWindow
    {
        /// <summary>
        /// Set by the opener; HandleAgain invokes it with false and skips it when it is null.
        /// </summary>
        public AgainEventDelegate AgainEvent;
        public SkipEventDelegate SkipEvent;

        /// <summary>
        /// Cached in Awake so SetData can hide it.
        /// </summary>
        private GameObject _skipBtn;

        public FailWindow()
        {
            selfType = WindowType.FailWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "FailWindow";
            animType = AnimType.Scale;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_12");
        }

        protected override void Awake()
        {
            base.Awake();
            _skipBtn = transform.Find("SkipBtn").gameObject;
            // Awake runs once per instance, whereas OnEnable uploads xqgame_12 each time the
            // window is enabled.
            this.SendCommand(new PlaySoundCommand(SoundType.FailSound));
        }


        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();

            for (int i = 0; i < buttonList.Length; ++i)
            {
                var item = buttonList[i];

                switch (item.name)
                {
                    case "SkipBtn":
                        item.onClick.AddListener(() =>
                        {
                            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_13");
                            // Strength is checked before any ad: below 1, the player is routed to
                            // WatchAdWindow through an interstitial and the skip is abandoned.
                            if (this.GetSystem<IPlayerBaseSystem>().GetStrength() < 1)
                            {
                                System.Action closeBackCall = () =>
                                {
                                    this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true);
                                };

                                System.Action uCallBack = () =>
                                {
                                    WindowManager.Instance.OpenWindow(WindowType.WatchAdWindow);
                                };

                                RewardListener.CloseCallBack = closeBackCall;
                                this.GetSystem<IADSystem2>().ShowInterstitialAd(uCallBack);
                                return;
                            }

                            System.Action action = () =>
                            {
                                HandleSkip();
                            };

                            // HandleSkip runs only from the rewarded video's callback, so the skip
                            // happens only if the ad system invokes that action.
                            this.GetSystem<IADSystem>().ShowRewardVideoAd(action);
                        });
                        break;
                    case "ResetBtn":
                        item.onClick.AddListener(() =>
                        {
                            // HandleAgain may already have closed the window; this listener still
                            // sends the analytics point afterwards.
                            HandleAgain();
                            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_14");
                        });
                        break;
                    case "BackHomeBtn":
                        item.onClick.AddListener(() =>
                        {
                            GoHome();
                            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_15");
                        });
                        break;
                }
            }
        }

        private void GoHome()
        {
            this.SendCommand<BackChapterPageCommand>();
            WindowManager.Instance.CloseWindow(WindowType.ChatWindow);
            WindowManager.Instance.CloseWindow(WindowType.ChapterWindow);
            WindowManager.Instance.CloseWindow(WindowType.LevelWindow);
            Close(false);
        }

        /// <summary>
        /// SkipEvent is invoked with no arguments when it is set; the window closes either way.
        /// </summary>
        private void HandleSkip()
        {
            if (SkipEvent != null)
            {
                SkipEvent();
            }

            Close(false);
        }

        /// <summary>
        /// Public, so code outside this class can call it as well as ResetBtn; it uses the same
        /// strength gate as the skip button but needs no rewarded video.
        /// </summary>
        public void HandleAgain()
        {
            if (this.GetSystem<IPlayerBaseSystem>().GetStrength() < 1)
            {
                System.Action closeBackCall = () =>
                {
                    this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true);
                };

                System.Action uCallBack = () =>
                {
                    WindowManager.Instance.OpenWindow(WindowType.WatchAdWindow);
                };

                RewardListener.CloseCallBack = closeBackCall;
                this.GetSystem<IADSystem2>().ShowInterstitialAd(uCallBack);
                return;
            }

            if (AgainEvent != null)
            {
                AgainEvent(false);
            }

            Close(false);
        }

        /// <summary>
        /// Changes the skip button only when part equals the group count of chapter belongTo, that
        /// is, the chapter's last part. Example: for a chapter with 5 groups, part 5 hides the
        /// button if belongTo is already in UnlockFbIds or if chapter belongTo + 1 is not
        /// configured, while part 4 leaves it unchanged. Nothing here turns the button back on.
        /// </summary>
        public void SetData(int belongTo, int part)
        {
            if (part == LoadingChapterConf.Instance.GroupConfigDictById[belongTo].Count)
            {
                bool hasReward = this.GetModel<IStoryModel>().UnlockFbIds.Contains(belongTo);
                if (hasReward)
                {
                    _skipBtn.SetActive(false);
                    return;
                }

                bool hasNextChapter =
                    LoadingChapterConf.Instance.ChapterConfigDictById.Keys.ToList().Contains(belongTo + 1);
                if (!hasNextChapter)
                {
                    _skipBtn.SetActive(false);
                    return;
                }
            }
        }
    }
}
