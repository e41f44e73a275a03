using System;
using System.Collections.Generic;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using FindingLoveGame;
using Game.View;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Story
{
    /// <summary>
    /// Lists one chapter's levels in an EnhancedScroller. Starting a level spends one stamina or
    /// falls back to ads.
    /// </summary>
    public class LevelScrollerController : MonoBehaviour, IEnhancedScrollerDelegate, IController
    {

        private List<LevelCellData> _data;

        public EnhancedScroller scroller;
        public EnhancedScrollerCellView cellViewPrefab;
        public Text titleText;
        public float cellSize;
        public Transform chatPrefab;

        public Text strengthText;

        private List<GroupConfig> _list;
        private SingleChapterData _chapterData;

        public void Close()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Must run before Start, because Start reloads the scroller and jumps using _chapterData.
        /// _data is first created here, and list and chapterData are kept so Refresh can rebuild.
        /// </summary>
        public void SetData(List<GroupConfig> list, string titleName, SingleChapterData chapterData)
        {
            titleText.text = titleName;
            _data = new List<LevelCellData>();

            _list = list;
            _chapterData = chapterData;
            LoadContent();
        }

        private void LoadContent()
        {
            _data.Clear();
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    var groupConfig = _list[i];
                    int flower = 0;
                    // Pass records are keyed by Part as a string. A level with no record gets zero
                    // flowers.
                    if (_chapterData.PassPart.ContainsKey(groupConfig.Part.ToString()))
                    {
                        int value = _chapterData.PassPart[groupConfig.Part.ToString()];

                        // Maps the stored value to flowers: 1 gives one, 3 or 4 give two, and any
                        // other value gives three.
                        if (value == 3||value == 4)
                        {
                            flower = 2;
                        }
                        else if (value == 1)
                        {
                            flower = 1;
                        }
                        else
                        {
                            flower = 3;
                        }
                    }

                    // Unlock goes by list position, not Part. Rows 0 through _chapterData.Index are
                    // open, so Index 2 opens the first three rows.
                    bool unlock = (i <= _chapterData.Index);
                    _data.Add(new LevelCellData()
                    {
                        Flower = flower,
                        GroupConfig = groupConfig,
                        IsUnlock = unlock
                    });
                }
            }
        }

        void Start()
        {
            scroller.Delegate = this;
            scroller.ReloadData();

            // JumpTo is one-based, so a JumpTo of 1 scrolls to data index 0.
            scroller.JumpToDataIndex(_chapterData.JumpTo - 1, scrollerOffset: 0f, cellOffset: 0f, useSpacing: true,
                tweenType: EnhancedScroller.TweenType.easeOutSine, tweenTime: 0.5f);

            // The list is rebuilt when a BackChapterPageEvent arrives. The event is unregistered
            // with this object's destruction.
            this.RegisterEvent<BackChapterPageEvent>(Refresh).UnRegisterWhenGameObjectDestroyed(this.gameObject);
        }


        void Refresh(BackChapterPageEvent msg)
        {
            // The scroller is cleared before the data is rebuilt so recycled cells are redrawn
            // from the new rows.
            scroller.ClearAll();
            LoadContent();
            scroller.ReloadData();
        }
        
        
        
        #region EnhancedScroller Handlers

        /// <summary>
        /// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
        /// </summary>
        /// <param name="scroller">The scroller that is requesting the data size</param>
        /// <returns>The number of cells</returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data.Count;
        }

        /// <summary>
        /// This tells the scroller what the size of a given cell will be. Every cell has the same size.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell size</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <returns>The size of the cell</returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return cellSize;
        }

        /// <summary>
        /// Gets the cell to be displayed.
        /// </summary>
        /// <param name="scroller"></param>
        /// <param name="dataIndex"></param>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // first, we get a cell from the scroller by passing a prefab.
            // if the scroller finds one it can recycle it will do so, otherwise
            // it will create a new cell.
            LevelCellView cellView = scroller.GetCellView(cellViewPrefab) as LevelCellView;

            // Set on every fetch because cells are recycled between rows.
            cellView.OpenChat = OpenChat;

            // pass the data to the cell's view which will update its UI
            cellView.SetData(_data[dataIndex]);
            // return the cell to the scroller
            return cellView;
        }


        #endregion

        /// <summary>
        /// 展示聊天信息
        /// </summary>
        private void OpenChat(ChatExtendData data)
        {
            // Without the stamina component the level is not opened.
            if (StrengthGOSc.Instance == null)
            {
                print("StrengthGOSc  实例不存在");
                return;
            }
            // A false result keeps the level closed and turns to the ad path instead.
            if (StrengthGOSc.Instance.changeStrenNum(-1) == false)
            {
                                
                print("体力不足");
                Action callBack= () =>
                 {
                     //继续观看视频广告
                     this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true, null);
                 };

                Action openWindow = () =>
                {
                    //弹出看广告补充体力提示
                    WindowManager.Instance.OpenWindow(WindowType.WatchAdWindow);
                };
                
                // The callback is stored before the interstitial is requested. openWindow goes to
                // ShowInterstitialAd.
                RewardListener.CloseCallBack = callBack;
                this.GetSystem<IADSystem2>().ShowInterstitialAd(openWindow);
                return;
            }


            //使用新的Chat 窗口            
            GameObject go = WindowManager.Instance.OpenWindow(WindowType.ChatWindow).GetRoot().gameObject;
            
            go.GetComponent<Chat>().SetData(data);
        }

        /// <summary>
        /// Binds this controller to the FindingLoveGame architecture, which is what GetSystem and
        /// RegisterEvent resolve against.
        /// </summary>
        IArchitecture IBelongToArchitecture.GetArchitecture()
        {
            return FindingLoveGame.FindingLoveGame.Interface;
        }
    }
}
