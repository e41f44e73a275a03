using System;

namespace Story
{
    /// <summary>
    /// One row of the Item table, held in LoadingChapterConf.ItemConfigDictById and keyed by int.
    /// </summary>
    public class ItemConfig
    {
        /// <summary>
        /// 物品id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 类型 
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 名字 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 描述 
        /// </summary>
        public string Desc { get; set; }
        /// <summary>
        /// 图片 
        /// </summary>
        public string Icon { get; set; }
    }
}
