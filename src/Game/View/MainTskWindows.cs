/*
 * Main-task page window for the lobby. The constructor sets the BaseWindow settings, including the
 * cut-screen animation, and the only button wired here, BackButton, closes the window. Any other
 * button in buttonList gets no listener here.
 */
using QFramework;
using UnityEngine.UI;

namespace Game.View
{
    public class MainTskWindows : BaseWindow
    {

        public MainTskWindows()
        {
            selfType = WindowType.MainTskWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "MainTaskPage";
            animType = AnimType.CutScreen;
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();

            foreach (var btn in buttonList)
            {

                var strName = btn.name;
                switch (strName)
                {
                    case "BackButton":
                        btn.onClick.AddListener(() =>
                        {
                            Close(false);
                        });
                        break;
                }
            }
        }
    }
}
