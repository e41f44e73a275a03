namespace Config
{
    /// <summary>
    /// Contents of Version.txt.
    /// </summary>
    public class VersionConfig
    {
        public int Version;
    }
}
