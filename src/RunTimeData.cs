/// <summary>
/// Eagerly built holder whose Instance exposes the shared SceneData singleton taken at
/// construction.
/// </summary>
public sealed class RunTimeData
{
    private static readonly RunTimeData instance = new RunTimeData();
    public readonly SceneData SceneData;

    static RunTimeData()
    {
    }

    private RunTimeData()
    {
        SceneData = Singleton<SceneData>.Instance;
    }

    public static RunTimeData Instance => instance;
}
