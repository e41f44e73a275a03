namespace FindingLoveGame
{
    /// <summary>
    /// Whether the save also goes to the server. Offline is the default.
    /// </summary>
    public enum NetStatus
    {
        Offline = 0,
        Online = 1
    }
}
