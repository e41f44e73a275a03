namespace Common
{
    /// <summary>
    /// One row of the "SmallFurniture" table. GuideId is the suite id it belongs to (unique);
    /// BuffValue is in 1/10000.
    /// </summary>
    public class SmallFurniture
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public string Icon { get; set; }
        public int GuideId { get; set; }
        public int BuffId { get; set; }
        public int BuffValue { get; set; }
        public string BuffDesc { get; set; }
    }
}
