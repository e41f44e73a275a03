namespace Story
{
    /// <summary>
    /// The data model that we will persist
    /// </summary>
    public class ChatCellData
    {
        /// <summary>
        /// Spacer is never created in this game; the scroller uses the player prefab only for
        /// MyText and the NPC prefab for everything else.
        /// </summary>
        public enum CellTypes
        {
            Spacer,
            MyText,
            OtherText
        }

        public CellTypes CellType;
        public string Icon;
        public string SomeText;

        // Do not persist this
        public float CellSize;
        public float ChatBoxHeight;
    }
}
