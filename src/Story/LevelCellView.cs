/*
 * Holds the data for one level row and draws it in a recycled scroller cell. SetData writes the
 * "Belong-Part" label, the title, the lock cover and the flower icons, and copies the level's
 * config into a ChatExtendData snapshot. The start button is wired once in Awake and hands that
 * snapshot to whatever OpenChat delegate the owner assigned, so a recycled cell sends the data
 * from its latest SetData call.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;


namespace Story
{
    /// <summary>
    /// Input for one row: Flower is how many flower icons to light, and IsUnlock decides whether
    /// the lock cover shows.
    /// </summary>
    public class LevelCellData
    {
        public GroupConfig GroupConfig;
        public int Flower;
        public bool IsUnlock;
    }

    /// <summary>
    /// A subset of GroupConfig copied field by field in SetData; Id and Title are not carried over.
    /// </summary>
    public class ChatExtendData
    {
        /// <summary>
        /// 章节 
        /// </summary>
        public int Belong;
        /// <summary>
        /// 关卡 
        /// </summary>
        public int Part;

        /// <summary>
        /// 背景 
        /// </summary>
        public string BgIcon;

        /// <summary>
        /// 剧情Id 
        /// </summary>
        public int StoryId;
        /// <summary>
        /// 关卡奖励生成种子 
        /// </summary>
        public int BasicItemId;
        /// <summary>
        /// 关卡奖励生成种子数量
        /// </summary>
        public int BasicItemNum;
        /// <summary>
        /// 奖励 1类型 
        /// </summary>
        public int ItemId1 { get; set; }
        /// <summary>
        /// 奖励 1数量  
        /// </summary>
        public int ItemNum1 { get; set; }
        /// <summary>
        /// 奖励 2类型 
        /// </summary>
        public int ItemId2 { get; set; }
        /// <summary>
        /// 奖励 2数量 
        /// </summary>
        public int ItemNum2 { get; set; }
        /// <summary>
        /// 奖励 3类型 
        /// </summary>
        public int ItemId3 { get; set; }
        /// <summary>
        /// 奖励 3数量  
        /// </summary>
        public int ItemNum3 { get; set; }
        /// <summary>
        /// 奖励 4类型 
        /// </summary>
        public int ItemId4 { get; set; }
        /// <summary>
        /// 奖励 4数量  
        /// </summary>
        public int ItemNum4 { get; set; }
        /// <summary>
        /// 奖励 5类型  
        /// </summary>
        public int ItemId5 { get; set; }
        /// <summary>
        /// 奖励 5数量 
        /// </summary>
        public int ItemNum5 { get; set; }
        /// <summary>
        /// 目标  
        /// </summary>
        public string Target { get; set; }
        /// <summary>
        /// 胜利描述  
        /// </summary>
        public string WinDesc { get; set; }
        /// <summary>
        /// 失败描述   
        /// </summary>
        public string LoseDesc { get; set; }
    }

    public class LevelCellView : EnhancedScrollerCellView
    {
        /// <summary>
        /// The owner assigns this after fetching the cell; if it is left null, clicking the button
        /// does nothing.
        /// </summary>
        public OpenChatDelegate OpenChat;
        
        public Text levelIndexText;
        public Text levelNameText;
        /// <summary>
        /// Child order matters: the first Flower children are shown and the rest are hidden.
        /// </summary>
        public Transform flowersNode;
        public Button startGameBtn;
        public GameObject lockBox;

        private ChatExtendData _chatExtendData;

        public void SetData(LevelCellData info)
        {
            var groupConfig = info.GroupConfig;
            // For example, Belong 2 and Part 5 show as 2-5.
            levelIndexText.text = $"{groupConfig.Belong}-{groupConfig.Part}";
            levelNameText.text = groupConfig.Title;
            if (info.IsUnlock)
            {
                lockBox.SetActive(false);
            }
            else
            {
                lockBox.SetActive(true);
            }
            // With 3 children and Flower 2, children 0 and 1 show and child 2 hides; a Flower
            // above the child count lights every icon, and zero or a negative value hides them
            // all.
            for (int i = 0; i < flowersNode.childCount; i++)
            {
                if (i < info.Flower)
                {
                    flowersNode.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    flowersNode.GetChild(i).gameObject.SetActive(false);
                }
            }

            // A new object is built on each call, so data handed to OpenChat earlier is not
            // changed when the cell is recycled for another row.
            _chatExtendData = new ChatExtendData()
            {
                Belong = groupConfig.Belong,
                Part = groupConfig.Part,
                BgIcon = groupConfig.BgIcon,
                StoryId = groupConfig.StoryId,
                BasicItemId = groupConfig.BasicItemId,
                BasicItemNum = groupConfig.BasicItemNum,
                ItemId1 = groupConfig.ItemId1,
                ItemId2 = groupConfig.ItemId2,
                ItemId3 = groupConfig.ItemId3,
                ItemId4 = groupConfig.ItemId4,
                ItemId5 = groupConfig.ItemId5,
                ItemNum1 = groupConfig.ItemNum1,
                ItemNum2 = groupConfig.ItemNum2,
                ItemNum3 = groupConfig.ItemNum3,
                ItemNum4 = groupConfig.ItemNum4,
                ItemNum5 = groupConfig.ItemNum5,
                Target = groupConfig.Target,
                WinDesc = groupConfig.WinDesc,
                LoseDesc = groupConfig.LoseDesc
            };
        }

        void Awake()
        {
            // Registered once per instance, so SetData can run many times on a recycled cell
            // without stacking listeners.
            startGameBtn.onClick.AddListener(ClickEvent);
        }

        private void ClickEvent()
        {
            OpenChat?.Invoke(_chatExtendData);
        }
    }
}
