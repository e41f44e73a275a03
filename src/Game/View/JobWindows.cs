/*
 * Lobby job page window: opening it reports a tracking event once in Awake, and both exits go
 * through backFun. backFun refreshes the lobby job button before closing. The confirm button first
 * applies the change of the currently selected job cell, so the lobby button shows the new job.
 */
using FindingLoveGame;
using QFramework;
using UnityEngine.UI;

namespace Game.View
{
    public class JobWindows : BaseWindow
    {

        public JobWindows()
        {
            selfType = WindowType.JobWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "JobPage";
            animType = AnimType.CutScreen;
            openAudio = OpenAudio.Open;
            closeAudio = CloseAudio.Open;
        }

        protected override void Awake()
        {
            base.Awake();
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_12", false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }
        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();

            foreach (var btn in buttonList)
            {

                switch (btn.name)
                {
                    case "BackButton":
                        btn.onClick.AddListener(backFun);
                        break;
                    case "ConfirmBtn":
                        btn.onClick.AddListener(() =>
                        {
                            // The null-conditional skips confirming when no cell is selected, and
                            // the window still closes.
                            JobPageSc.Ins.CurCellSc?.ConfirmChange();
                            backFun();
                        });
                        break;
                }
            }
        }

        private void backFun()
        {
            CommonIns<JobLobbyBtnSc>.Ins.UpdateView();
            Close(false);
        }
    }
}
