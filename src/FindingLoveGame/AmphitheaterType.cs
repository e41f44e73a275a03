namespace FindingLoveGame
{
    /// <summary>
    /// Kind of a small theatre performer, as in TheatreConfig.Type.
    /// </summary>
    public enum AmphitheaterType
    {
        Reward = 1,
        Normal = 2
    }
}
