/// <summary>
/// Singleton store of scene-flow state: the current scene name, the next scenes string and the
/// ExtendQuick flag.
/// </summary>
public sealed class SceneData : Singleton<SceneData>
{
    private string _nextScenes;
    public string CurScene { get; set; }
    public bool ExtendQuick { get; set; }
    public string NextScenes {
        get => _nextScenes;
        set => _nextScenes = value;
    }
}
