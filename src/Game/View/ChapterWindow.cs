/*
 * Lobby chapter-selection window. The constructor fixes its window settings, and RegisterUIEvent
 * wires buttons from buttonList by name. OnDisable refreshes the red-point state on the
 * level-choice button after the window goes away. The AddStrength button uses the same
 * interstitial-ad path that FailWindow uses when strength runs out.
 */
using FindingLoveGame;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace Game.View
{
    public class ChapterWindow : BaseWindow
    {
        public ChapterWindow()
        {
            selfType = WindowType.ChapterWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "ChapterWindow";
            animType = AnimType.CutScreen;
            openAudio = OpenAudio.Open;
            closeAudio = CloseAudio.Open;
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
                        item.onClick.AddListener(() => { Close(false); });
                        break;
                    case "AddStrength":
                        item.onClick.AddListener(() =>
                        {
                            // Stored in the static RewardListener.CloseCallBack before the ad is
                            // requested, so the closing handler can find it; it makes the feed ad
                            // visible again.
                            System.Action closeBackCall = () =>
                            {
                                this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true);
                            };

                            // Handed to the interstitial call; it opens the WatchAdWindow.
                            System.Action uCallBack = () =>
                            {
                                WindowManager.Instance.OpenWindow(WindowType.WatchAdWindow);
                            };

                            RewardListener.CloseCallBack = closeBackCall;
                            this.GetSystem<IADSystem2>().ShowInterstitialAd(uCallBack);
                        });
                        break;
                }
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            ChooseLvlBtnSc.Ins.UpdateRed();
        }
    }
}
