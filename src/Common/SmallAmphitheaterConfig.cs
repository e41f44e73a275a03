namespace Common
{
    /// <summary>
    /// One row of the "TheatreConfig" table: a street performer. Type 1 reward, 2 normal; Weight
    /// is the spawn weight.
    /// </summary>
    public class SmallAmphitheaterConfig
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public int Reward { get; set; }
        public int GoldFactor { get; set; }
        public int Weight { get; set; }
    }
}
