/*
 * Row model for the chapter list: a chapter config plus its cell kind.
 */
namespace Story
{
    public class ChapterData
    {
        public enum CellTypes
        {
            Normal,
            None
        }


        public ChapterConfig ChapterConfig;
        public CellTypes CellType;
    }
}
