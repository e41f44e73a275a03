/*
 * Lobby level-select window with a back button that closes it and an add-strength button that goes
 * through an interstitial ad. Its constructor only fills BaseWindow settings: lobby scene, not
 * resident, cut-screen animation and an open sound.
 */
using FindingLoveGame;
using QFramework;

namespace Game.View
{
    public class LevelWindow : BaseWindow
    {
        public LevelWindow()
        {
            selfType = WindowType.LevelWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "LevelWindow";
            animType = AnimType.CutScreen;
            openAudio = OpenAudio.Open;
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
                            Close(false);
                        });
                        break;
                    case "AddStrength":
                        btn.onClick.AddListener(() =>
                        {
                                System.Action close = () =>
                                {
                                    this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true, null);
                                };
                                System.Action action = () =>
                                {
                                    MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.WatchAdWindow);
                                };
                                // The close callback is stored before the ad is requested, so it
                                // is in place for this ad. It shows the feed ad again, while the
                                // action passed to ShowInterstitialAd opens the watch-ad window.
                                RewardListener.CloseCallBack = close;
                                this.GetSystem<IADSystem2>().ShowInterstitialAd(action);
                        });
                        break;
                }
            }
        }
    }
}
