namespace Story
{
    /// <summary>
    /// Has the same dialogue columns as StoryConfig plus Reward. Every field except Id is a string,
    /// so Event, To1, To2 and Position must be parsed before numeric use.
    /// </summary>
    public class Loc
    {
        /// <summary>
        /// 流水id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 事件
        /// </summary>
        public string Event { get; set; }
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
        public string To1 { get; set; }
        /// <summary>
        /// 表情2
        /// </summary>
        public string To2 { get; set; }
        /// <summary>
        /// 方向
        /// </summary>
        public string Position { get; set; }
        /// <summary>
        /// 奖励
        /// </summary>
        public string Reward { get; set; }
    }
}
