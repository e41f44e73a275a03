/*
 * Lobby chat window whose only wired button, BackBtn, first sends BackChapterPageCommand and then
 * calls Close(false).
 */
using FindingLoveGame;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace Game.View
{
    public class ChatWindow : BaseWindow
    {
        public ChatWindow()
        {
            selfType = WindowType.ChatWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "ChatWindow";
            animType = AnimType.CutScreen;
            openAudio = OpenAudio.Open;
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
                            // These are the same first and last steps as FailWindow.GoHome,
                            // without the extra window closes in between.
                            this.SendCommand<BackChapterPageCommand>();
                            Close(false);
                        });
                        break;
                }
            }
        }
    }
}
