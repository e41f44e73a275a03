namespace Common
{
    /// <summary>
    /// One row of the "MainTask" table: a star reward of a chapter. CheckPoint is the chapter id,
    /// Star the stars needed, ItemId the rewards as "id|count;id|count".
    /// </summary>
    public class MainTskCfg
    {
        public int Id { get; set; }
        public int CheckPoint { get; set; }
        public int Star { get; set; }
        public string ItemId { get; set; }
    }
}
