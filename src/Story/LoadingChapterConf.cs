/*
 * Loads the chapter, level, story and item CSV tables into dictionaries on a singleton, then
 * builds two derived indexes: chapters keyed by their Id, and levels grouped by chapter.
 * LoadingCsv must run before any of these fields are read, because until then they are null.
 */
using System.Collections.Generic;

namespace Story
{
    public class LoadingChapterConf : MonoSingleton<LoadingChapterConf>
    {
        public void LoadingCsv()
        {
            
            ChapterConfigDict = CsvController.LoadCsvData<ChapterConfig>("ChapterConfig", false, false);
            GroupConfigDict = CsvController.LoadCsvData<GroupConfig>("GroupConfig", false, false);
            StoryConfigDictById = CsvController.LoadCsvData<StoryConfig>("StoryConfig", false, true);
            ItemConfigDictById = CsvController.LoadCsvData<ItemConfig>("Item", false, true);

            // Add throws if two chapter rows share an Id.
            ChapterConfigDictById = new Dictionary<int, ChapterConfig>();
            foreach (var valuePair in ChapterConfigDict)
            {
                ChapterConfigDictById.Add(valuePair.Value.Id, valuePair.Value);
            }
            
            // Reads the singleton's table rather than this instance's; the two match only when
            // this object is the singleton instance.
            var dict = Instance.GroupConfigDict;
            if (dict != null)
            {
                // If the level table is null, this index stays unset.
                GroupConfigDictById = new Dictionary<int, List<GroupConfig>>();

                foreach (var valuePair in dict)
                {
                    if (!GroupConfigDictById.ContainsKey(valuePair.Value.Belong))
                    {
                        GroupConfigDictById[valuePair.Value.Belong] = new List<GroupConfig>();
                    }

                    GroupConfigDictById[valuePair.Value.Belong].Add(valuePair.Value);
                }
            }
        }


        public Dictionary<int, ChapterConfig> ChapterConfigDict;
        public Dictionary<int, ChapterConfig> ChapterConfigDictById;

        public Dictionary<int, GroupConfig> GroupConfigDict;
        public Dictionary<int, ItemConfig> ItemConfigDictById;
        public Dictionary<int, StoryConfig> StoryConfigDictById;

        //章节包含的关卡
        public Dictionary<int, List<GroupConfig>> GroupConfigDictById;
    }
}
