/*
 * Collection list of special furniture, with one cell per entry in the special furniture system's
 * suite dictionary. Each enable reports a tracking event and spawns the cells. Each cell gets its
 * dictionary key and a callback that opens the detail window for that key. The back button sends
 * the red point update for list 2, hides the banner and closes. Unlike the popups, it uses a
 * cut-screen animation with open and close sounds.
 */
using FindingLoveGame;
using Game.Ctrl.Cell;
using Hall;
using Common;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Game.View
{
    public class SpecialFurnitureCollectionWindow : BaseWindow
    {
        private Transform _specialFurnitureCell;
        private Transform _specialFurnitureCellContent;

        public SpecialFurnitureCollectionWindow()
        {
            selfType = WindowType.SpecialFurnitureCollectionWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "SpecialFurnitureCollectionWindow";
            animType = AnimType.CutScreen;
            openAudio = OpenAudio.Open;
            closeAudio = CloseAudio.Open;
        }

        protected override void Awake()
        {
            base.Awake();
            _specialFurnitureCellContent = transform.Find("SafeArea/Scroll View/Viewport/Content");
            _specialFurnitureCell = transform.Find("SafeArea/Scroll View/Viewport/Content/SpecialFurnitureCell");
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            foreach (var button in buttonList)
            {
                string buttonName = button.name;
                switch (buttonName)
                {
                    case ButtonName.BackBtn:
                        button.onClick.AddListener(() =>
                        {
                            this.SendCommand(new UpdateBookRedPointCommand(2));
                            this.GetSystem<IADSystem>().ShowBannerAdForVisibility(false);
                            Close();
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// This override and the other empty overrides below only call the base implementation.
        /// </summary>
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
            
            //埋点
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_16",true);
            // Every dictionary key gets a cell, with no unlock filter, unlike the small furniture
            // list; an empty dictionary leaves the list empty.
            foreach (var tmpInfo in this.GetSystem<ISpecialFurnitureSystem>().GetSpeSuiteDict())
            {
                var tmpGoRoot = Instantiate(_specialFurnitureCell, _specialFurnitureCellContent);
                tmpGoRoot.gameObject.SetActive(true);
                tmpGoRoot.GetComponent<SpecialFurnitureCell>().InitData(tmpInfo.Key);
                tmpGoRoot.GetComponent<SpecialFurnitureCell>().SpawnSpecialFurnitureDetail = 
                    new SpawnSpecialFurnitureDetailDelegate(SpawnSpecialFurnitureDetail);
            }
        }

        /// <summary>
        /// Opens the detail window, casts it to its concrete type and passes the key, which that
        /// window uses to look up the piece's state and configuration.
        /// </summary>
        private void SpawnSpecialFurnitureDetail(string key)
        {
            SpecialFurnitureDetailWindow window = (SpecialFurnitureDetailWindow)MonoSingleton<WindowManager>.Instance
                .OpenWindow(WindowType.SpecialFurnitureDetailWindow);
            window.InitData(key);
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
