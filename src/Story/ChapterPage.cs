using System.Collections.Generic;
using System.Linq;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using FindingLoveGame;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Story
{
    public class ChapterPage : MonoBehaviour, IEnhancedScrollerDelegate, IController
    {
        public ChapterPageCellView cellPrefab;
        public ChapterPageItemMarking cellPrefab2;
        public EnhancedScroller myScroller;

        public Toggle normalToggle;
        public Toggle specialToggle;
        public GameObject arrow1Image;
        public GameObject arrow2Image;
        public GameObject levelPrefab;

        private List<ChapterData> _data;
        private GameObject _redPoint;


        private List<EnhancedScrollerCellView> _recycledCellViews = new List<EnhancedScrollerCellView>();
        /// <summary>
        /// 1 shows normal chapters, 2 special ones; it matches ChapterConfig.Plot_Fb.
        /// </summary>
        private int _toggleIndex = 1;
        /// <summary>
        /// Last applied tab, used to skip rebuilding when the same tab is chosen again.
        /// </summary>
        private int _afterIndex = 1;

        // Start is called before the first frame update
        void Start()
        {
            _redPoint = specialToggle.transform.Find("RedPoint").gameObject;
            _data = new List<ChapterData>();
            SpawnLevel();
            myScroller.Delegate = this;
            myScroller.ReloadData();
            // Rebuild the list whenever the level window returns to this page.
            this.RegisterEvent<BackChapterPageEvent>(Refresh).UnRegisterWhenGameObjectDestroyed(gameObject);
            // Red-list type 4 drives the special tab's notice dot.
            if (this.GetModel<IStoryModel>().GetOneRedListData(4) != null &&
                this.GetModel<IStoryModel>().GetOneRedListData(4).Count > 0)
                _redPoint.SetActive(true);
            else
                _redPoint.SetActive(false);
        }

        private void Refresh(BackChapterPageEvent msg)
        {
            myScroller.ClearAll();
            SpawnLevel();
            myScroller.ReloadData();
        }

        /// <summary>
        /// Decides the tab from the currently selected UI object because both toggles share this
        /// handler.
        /// </summary>
        public void ToggleEvent(bool on)
        {
            var selected = EventSystem.current.currentSelectedGameObject;
            if (selected == null)
                return;
            if (selected.name == normalToggle.name)
            {
                arrow1Image.SetActive(true);
                arrow2Image.SetActive(false);
                _toggleIndex = 1;
            }
            else
            {
                arrow1Image.SetActive(false);
                arrow2Image.SetActive(true);
                _toggleIndex = 2;
            }

            if (_afterIndex == _toggleIndex)
                return;
            _afterIndex = _toggleIndex;
            Refresh(null);
            // Opening the special tab clears its red-dot notices.
            if (_toggleIndex == 2)
                this.SendCommand(new UpdateBookRedPointCommand(4));
        }


        /// <summary>
        /// Rebuilds rows for the current tab in dictionary order, skipping chapter Id 1, then
        /// always appends one None marker row, so the list is never empty.
        /// </summary>
        public void SpawnLevel()
        {
            _data.Clear();
            var dict = MonoSingleton<LoadingChapterConf>.Instance.ChapterConfigDict;
            for (var i = 0; i < dict.Values.ToList().Count; i++)
            {
                var item = dict.Values.ToList()[i];
                if (item.Plot_Fb == _toggleIndex)
                {
                    if (item.Id != 1)
                    {
                        _data.Add(new ChapterData
                        {
                            ChapterConfig = item,
                            CellType = ChapterData.CellTypes.Normal
                        });
                    }
                }
            }

            _data.Add(new ChapterData
            {
                ChapterConfig = null,
                CellType = ChapterData.CellTypes.None
            });
        }


        #region EnhancedScroller Handlers

        /// <summary>
        ///     This tells the scroller the number of cells that should have room allocated. This should be the length of your
        ///     data array.
        /// </summary>
        /// <param name="scroller">The scroller that is asking for the data size.</param>
        /// <returns>The number of cells</returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return _data.Count;
        }

        /// <summary>
        ///     This tells the scroller what the size of a given cell will be. Cells can have different sizes, both within the same
        ///     scroller, as well as across scrollers.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell size.</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting.</param>
        /// <returns>The size of the cell</returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every row, including the marker, has the same fixed height.
            return 181;
        }

        /// <summary>
        ///     Gets a cell from the scroller at the specified index.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell.</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting.</param>
        /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping.</param>
        /// <returns>The cell that is to be placed.</returns>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            ChapterBaseCellView cellView;

            //通过data类型确定需要创建的单元格
            if (_data[dataIndex].CellType == ChapterData.CellTypes.Normal)
            {
                // Normal rows require a group list for the chapter id in GroupConfigDictById, or
                // the lookup throws.
                cellView = scroller.GetCellView(cellPrefab) as ChapterPageCellView;
                cellView.CellStartGameBtnClickedDelegate = CellStartGameBtnClicked;
                cellView.SetData(_data[dataIndex].ChapterConfig,
                    MonoSingleton<LoadingChapterConf>.Instance.GroupConfigDictById[
                        _data[dataIndex].ChapterConfig.Id]);
            }
            else
            {
                cellView = scroller.GetCellView(cellPrefab2) as ChapterPageItemMarking;
                cellView.SetData(null, null);
            }


            return cellView;
        }

        #endregion

        private void CellStartGameBtnClicked(List<GroupConfig> list, string titleName, SingleChapterData sin)
        {
            // The list must be non-empty; its first group's Belong becomes the current chapter
            // index.
            this.GetModel<IStoryModel>().SetChapterIndex(list[0].Belong);
            MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.LevelWindow).GetRoot()
                .GetComponent<LevelScrollerController>()
                .SetData(list, titleName, sin);
        }

        public IArchitecture GetArchitecture()
        {
            return FindingLoveGame.FindingLoveGame.Interface;
        }
    }
}
