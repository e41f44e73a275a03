namespace FindingLoveGame
{
    /// <summary>
    /// Sound effects that SoundManager plays (each maps to a clip under Audio/).
    /// </summary>
    public enum SoundType
    {
        ClickSound,
        OpenAndCloseSound,
        WinSound,
        FailSound,
        GetAwardSound
    }
}
