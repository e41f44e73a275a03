/*
 * Collection list of small furniture pieces, built from the player's current buffs. On each enable
 * it takes the buff ids held in the buff model and looks up the small furniture configured for
 * each id. It spawns a cell for each piece whose guide id matches an unlocked normal furniture
 * suite, and marks the cell with a red point if the piece is in saved list 3 of the story model.
 * Tapping a cell opens the detail window through SpawnSmallFurnitureDetail, and leaving sends the
 * red point update for the same list 3.
 */
using System;
using System.Collections.Generic;
using FindingLoveGame;
using Game.Ctrl.Cell;
using Hall;
using Common;
using System.Linq;
using UnityEngine;
using QFramework;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Game.View
{
    public class SmallFurnitureCollectionWindow : BaseWindow
    {

        /// <summary>
        /// Template cell inside the content node; each clone made from it is explicitly activated
        /// after instantiation.
        /// </summary>
        private Transform _smallFurnitureCell;
        private Transform _smallFurnitureContent;

        public SmallFurnitureCollectionWindow()
        {
            selfType = WindowType.SmallFurnitureCollectionWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "SmallFurnitureCollectionWindow";
            animType = AnimType.Scale;
        }

        protected override void Awake()
        {
            base.Awake();
            _smallFurnitureContent = transform.Find("Panel/Scroll View/Viewport/Content");
            _smallFurnitureCell = transform.Find("Panel/Scroll View/Viewport/Content/SmallFurnitureCell");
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
                            // Uses list key 3, the same key OnEnable reads red points from, before
                            // hiding the banner and closing.
                            this.SendCommand(new UpdateBookRedPointCommand(3));
                            this.GetSystem<IADSystem>().ShowBannerAdForVisibility(false);
                            Close();
                        });
                        break;
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            
            List<string> buffList = this.GetModel<IBuffModel>().GetAllBuff().Keys.ToList();
            // With no buffs the window is left without any spawned cells.
            if (buffList.Count==0)
            {
                return;
            }
            
            //生成小家具
            Dictionary<int, List<SmallFurniture>> smallFurnitureDict = MonoSingleton<LoadingGameConf>.Instance.SmallFurnitureDictByBuffId;
            List<SingleNormalFurniture> nAllSuiteList = this.GetSystem<INormalFurnitureSystem>().GetNorSuiteDict().Values.ToList();
            
            //取出上次打开自己的时候数据维护
            this.GetModel<IStoryModel>().GetOneRedListData(3);
            // GetOneRedListData(3) runs first so that list 3 is in RedDict before this lookup. The
            // dictionary is keyed by the string "3", and a missing entry leaves tmpStrList null,
            // which the red point test below treats as no red point.
            this.GetModel<IStoryModel>().RedDict.TryGetValue(3.ToString(), out var tmpStrList);
            
            for (int i = 0; i < buffList.Count; i++)
            {
                // Buff keys are strings parsed to int, and int.Parse throws on a non-numeric key.
                // For example, buff "12" selects the small furniture listed under id 12.
                if (smallFurnitureDict.ContainsKey(int.Parse(buffList[i])))
                {
                    var tmpSFurnitureList = smallFurnitureDict[int.Parse(buffList[i])];
                    for (int j = 0; j < tmpSFurnitureList.Count; j++)
                    {
                        SmallFurniture tmpInfo = tmpSFurnitureList[j];
                        for (int k = 0; k < nAllSuiteList.Count; k++)
                        {
                            SingleNormalFurniture tmpSingle = nAllSuiteList[k];
                            // A piece qualifies when some suite has a nonzero Status and an Id
                            // equal to its GuideId. The break stops the suite scan at the first
                            // match, so each piece yields at most one cell.
                            if (tmpSingle.Status !=0 && tmpInfo.GuideId == tmpSingle.Id)//看看是不是已解锁且id一样的小家具
                            {
                                bool isShowRedPoint = tmpStrList!=null && tmpStrList.Contains(tmpInfo.Id);
                                var tmpGoRoot = Instantiate(_smallFurnitureCell, _smallFurnitureContent);
                                tmpGoRoot.gameObject.SetActive(true);
                                // The cell gets its data and red point flag, then this window's
                                // method as its tap callback.
                                tmpGoRoot.GetComponent<SmallFurnitureCell>().InitData(tmpInfo,isShowRedPoint);
                                tmpGoRoot.GetComponent<SmallFurnitureCell>().SpawnSmallFurnitureDetail = 
                                    new SpawnSmallFurnitureDetailDelegate(SpawnSmallFurnitureDetail);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Casts the window returned by OpenWindow to the detail type, then hands it the tapped
        /// entry; InitData there writes to fields that window caches in its Awake.
        /// </summary>
        private void SpawnSmallFurnitureDetail(SmallFurniture info)
        {
            SmallFurnitureDetailWindow window = (SmallFurnitureDetailWindow)MonoSingleton<WindowManager>.Instance
                .OpenWindow(WindowType.SmallFurnitureDetailWindow);
            window.InitData(info);
        }
    }
}
