namespace Story
{
    /// <summary>
    /// One dialogue row of the StoryConfig table, held in LoadingChapterConf.StoryConfigDictById.
    /// Event, To1, To2 and Position are ints here, unlike Loc.
    /// </summary>
    public class StoryConfig
    {
        /// <summary>
        /// 流水id（不配置）
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// NPC头像
        /// </summary>
        public string NpcIcon { get; set; }
        /// <summary>
        /// NPC名字
        /// </summary>
        public string NpcName { get; set; }
        /// <summary>
        /// 特殊事件 
        /// </summary>
        public int Event { get; set; }
        /// <summary>
        /// 对话1 
        /// </summary>
        public string Msg1 { get; set; }
        /// <summary>
        /// 对话2 
        /// </summary>
        public string Msg2 { get; set; }
        /// <summary>
        /// 表情1
        /// </summary>
        public int To1 { get; set; }
        /// <summary>
        /// 表情2
        /// </summary>
        public int To2 { get; set; }
        /// <summary>
        /// 对话框方向
        /// </summary>
        public int Position { get; set; }
    }
}
