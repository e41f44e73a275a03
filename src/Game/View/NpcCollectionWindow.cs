/*
 * Lists every NPC from the NPC config as a cell in a scroll view, each with its story progress,
 * and opens a detail window when a cell asks for it. Awake finds the template cell. On each
 * enable, the active cells from the last showing are destroyed and new ones are cloned from the
 * template. Each cell gets the SpawnNpcDetail callback, which opens NpcDetailWindow and hands it
 * the NPC and its progress.
 */
using FindingLoveGame;
using System;
using Common;
using Game.Ctrl.Cell;
using Hall;
using QFramework;
using Story;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    public class NpcCollectionWindow : BaseWindow
    {
        private Transform _npcCell;
        public NpcCollectionWindow()
        {
            selfType = WindowType.NpcCollectionWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "NpcCollectionWindow";
            animType = AnimType.CutScreen;
            openAudio = OpenAudio.Open;
            closeAudio = CloseAudio.Open;
        }

        protected override void Awake()
        {
            base.Awake();
            // The template cell whose parent also holds all cloned cells.
            _npcCell = transform.Find("SafeArea/Scroll View/Viewport/Content/NpcCell");
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            for (int i =0 ;i< buttonList.Length ;i++)
            {
                string name = buttonList[i].name;
                switch (name)
                {
                    case "BackBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            // Back first sends UpdateBookRedPointCommand and hides the banner ad,
                            // then closes the window.
                            this.SendCommand(new UpdateBookRedPointCommand(1));
                            this.GetSystem<IADSystem>().ShowBannerAdForVisibility(false);
                            Close(false);
                        });
                        break;
                }
            }
        }

        protected override void OnAddListener()
        {
            base.OnAddListener();
        }
        protected override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // Only active children are destroyed, so an inactive template is kept for cloning;
            // Destroy takes effect at the end of the frame, so the loop's child count does not
            // shift.
            for (int i = 0; i < _npcCell.parent.childCount; i++)
            {
                var child = _npcCell.parent.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    UnityEngine.Object.Destroy(child);
                }
            }
            foreach (var kv in LoadingGameConf.Instance.GetNpcConfigDict())
            {
                // Number of groups in the NPC's chapter; the indexer throws if FbId has no entry.
                int count = LoadingChapterConf.Instance.GroupConfigDictById[kv.Value.FbId].Count;
                // Progress is the saved index in that chapter over its group count, e.g. index 3
                // of 12 gives 0.25.
                float ratio = (float) this.GetModel<IStoryModel>().GetOneChapterDict((kv.Value.FbId).ToString()).Index / count;
                // Formatting with "F" and parsing back rounds to the culture's default fixed-point
                // digits (two under the invariant culture), e.g. 0.4285 becomes 0.43.
                string progressValue = ratio.ToString("F");
                float value = (float) Convert.ToDouble(progressValue);
                var cell = UnityEngine.Object.Instantiate(_npcCell, _npcCell.parent, false);
                cell.gameObject.SetActive(true);
                // Cells are named after the NPC id.
                cell.name = kv.Value.Id.ToString();
                cell.GetComponent<NpcCell>().InitData(kv.Value, value);
                cell.GetComponent<NpcCell>().SpawnNpcDetail = SpawnNpcDetail;
            }
        }
         
        private void SpawnNpcDetail(NpcConfig info, float progressValue)
        {
            // The cast assumes OpenWindow returns the NpcDetailWindow instance; InitData needs the
            // fields that its Awake caches.
            var window = (NpcDetailWindow) WindowManager.Instance.OpenWindow(WindowType.NpcDetailWindow);
            window.InitData(info, progressValue);
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }
    }
}
