using UnityEngine;

namespace Story
{
    /// <summary>
    /// 静态文件名称
    /// </summary>
    public class StaticFile
    {
        /// <summary>
        /// 章节
        /// </summary>
        public static string Chapter = "章节";

        /// <summary>
        /// 小关卡
        /// </summary>
        public static string Station = "小关";

        /// <summary>
        /// 具体故事数据
        /// </summary>
        public static string DetailStory = "具体故事";
    }

    /// <summary>
    /// 具体故事
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class DetailStory
    {
        public int Id { set; get; }

        public int Event { set; get; }

        // 根据Event，选项是1的时候需要选项string（选项2需要传空值）；选项为2的时候传空
        public string Msg1 { set; get; }

        // 根据Event，选项是1的时候需要选项string（选项2需要选项为2的文字string）；选项为2的时候传空
        public string Msg2 { set; get; }

        // 跳转ID
        public int To1 { set; get; }

        public int To2 { set; get; }

        // 左右位置
        public int Position { set; get; }

        // NPC的图片
        public int NpcIcon { set; get; }

        // NPC的名字
        public string NpcName { set; get; }
    }

    /// <summary>
    /// 小关卡数据
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class Station
    {
        public int Id { set; get; }

        // 属于哪个章节
        public int Belong { set; get; }

        // 第几节
        public int Part { set; get; }

        // 对局的标题
        public string Title { set; get; }

        // 小关卡故事ID
        public int StoryId { set; get; }

        // 奖励图标
        public int RewardId { set; get; }

        // 奖励数量
        public int RewardNum { set; get; }
    }

    /// <summary>
    /// 章节配置表
    /// </summary>
    public class ChapterConfig
    {
        public int Id { set; get; }

        // 章节标题
        public string Title { set; get; }

        // 优先级，排序使用
        public int Priority { set; get; }

        // 章节渲染模型
        public string ModelIcon { set; get; }

        // 章节背景图
        public string BgIcon { set; get; }

        // 解锁的心动值
        public int SceneValue { set; get; }

        //剧情副本章节
        public int Plot_Fb { get; set; }
    }
}
