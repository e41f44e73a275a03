using UnityEngine;

namespace Story
{
    /// <summary>
    /// One level row of the GroupConfig table. Belong is the chapter and Part the level within it.
    /// LoadingChapterConf groups rows by Belong, LevelScrollerController looks up pass records by
    /// Part as a string, and LevelCellView shows them as "Belong-Part". The reward and seed fields
    /// are copied one for one into ChatExtendData.
    /// </summary>
    public class GroupConfig
    {
        /// <summary>
        /// 流水id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 章节 
        /// </summary>
        public int Belong { get; set; }
        /// <summary>
        /// 关卡 
        /// </summary>
        public int Part { get; set; }
        /// <summary>
        /// 标题 
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 背景 
        /// </summary>
        public string BgIcon { get; set; }
        /// <summary>
        /// 剧情Id 
        /// </summary>
        public int StoryId { get; set; }

        /// <summary>
        /// 关卡奖励生成种子 
        /// </summary>
        public int BasicItemId { get; set; }
        /// <summary>
        /// 关卡奖励生成种子数量
        /// </summary>
        public int BasicItemNum { get; set; }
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
}
