namespace Common
{
    /// <summary>
    /// One row of the "Guide" table: one tutorial step. NextId 0 ends the tutorial; Force 1 ends
    /// the step on the button click. Desc1..Desc3 are read by name through reflection.
    /// </summary>
    public class GuideCfg
    {
        public int Id { get; set; }
        public int NextId { get; set; }
        public int Force { get; set; }
        public string Desc1 { get; set; }
        public string Desc2 { get; set; }
        public string Desc3 { get; set; }
    }
}
