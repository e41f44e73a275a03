using UnityEngine;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;

namespace Story
{
    /// <summary>
    /// The controller for the chat that displays data in the scroller
    /// </summary>
    public class ChatScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
    {
        // The data that the scroller is displaying. This would likely be in a data object class
        private List<ChatCellData> _data;

        /// <summary>
        /// True only during the first ReloadData in ResizeScroller, telling cells to measure their
        /// text.
        /// </summary>
        private bool _calculateLayout;

        // Internal references
        public EnhancedScroller scroller;

        public EnhancedScrollerCellView myChatCellViewPrefab;
        public EnhancedScrollerCellView otherChatCellViewPrefab;

        void Start()
        {
            // We need to make sure that we have Canvas big enough to hold the data prior to the
            // scroller initializing or else it will throw an exception
            Canvas.ForceUpdateCanvases();

            // Set the delegate
            scroller.Delegate = this;

            // load data
            LoadData();
        }
        
        
        void Update()
        {
        }
        
        

        /// <summary>
        /// _data is created in Start, so calling this before Start throws.
        /// </summary>
        public void CleanAll()
        {
        
            scroller.ClearAll();
            
            _data.Clear();
            
        }
        

        /// <summary>
        /// Initializes an empty data list and sizes the scroller
        /// </summary>
        void LoadData()
        {
            // initialize data
            _data = new List<ChatCellData>();

            ResizeScroller();
        }

        /// <summary>
        /// Debug for spawning a new row
        /// </summary>
        public void DebugSpawnRow()
        {
            int chance = Random.Range(1, 100);
            ChatCellData.CellTypes type = ChatCellData.CellTypes.MyText;
            if (chance < 50)
            {
                type = ChatCellData.CellTypes.OtherText;
            }

            ChatCellData newCell = new ChatCellData()
            {
                CellSize = 0,
                SomeText = _data.Count + " New Row Added!",
                CellType = type
            };

            AddNewRow(newCell);
        }

        /// <summary>
        /// Adds a new row to the data
        /// </summary>
        /// <param name="data"></param>
        public void AddNewRow(ChatCellData data)
        {
            scroller.ClearAll();
        
            scroller.ScrollPosition = 0f;
            foreach (ChatCellData c in _data)
            {
                c.CellSize = 0;
            }
            
             _data.Add(data);
            ResizeScroller();
            scroller.JumpToDataIndex(_data.Count - 1);
        }

        /// <summary>
        /// Two passes: the first reload measures cell sizes, and the second lays them out. The size
        /// is saved and restored around the measuring pass.
        /// </summary>
        private void ResizeScroller()
        {
            // Save size
            RectTransform transform = scroller.GetComponent<RectTransform>();
            Vector2 size = transform.sizeDelta;

            // Set the flag for calculating the layout and resize it to get the cell size
            transform.sizeDelta = new Vector2(size.x, float.MaxValue);
            _calculateLayout = true;
            scroller.ReloadData();

            // Restore size
            transform.sizeDelta = size;

            // Reset the flag to just reload the data
            _calculateLayout = false;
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
        /// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the cell size will be the width.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell size</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <returns>The size of the cell</returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return _data[dataIndex].CellSize;
        }

        /// <summary>
        /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
        /// Some examples of this would be headers, footers, and other grouping cells.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
        /// <returns>The cell for the scroller to use</returns>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // Use a different cell view for my own messages and for the other side
            ChatCellNew cellView;
            // Only MyText uses the player prefab; the other types share the NPC prefab.
            if (_data[dataIndex].CellType == ChatCellData.CellTypes.MyText)
            {
                cellView = scroller.GetCellView(myChatCellViewPrefab) as ChatCellNew;
            }
            else
            {
                // Some other cell
                cellView = scroller.GetCellView(otherChatCellViewPrefab) as ChatCellNew;
            }

            // set the data in the view
            cellView.SetData(_data[dataIndex], _calculateLayout);

            return cellView;
        }

        #endregion
    }
}
