/// <summary>
/// Every window the game opens; WindowManager finds the class of the same name (see WindowManager.ClassName).
/// </summary>
public enum WindowType
{
    LoginUIWin,
    ChooseWayWin,
    EnterGameWin,
    JoinUsWin,
    RealNameWin,
    ShareImgWin,
    LobbyWindow,
    ChapterWindow,
    LevelWindow,
    ChatWindow,
    PassWindow,
    FailWindow,
    ExchangeWindow,
    SettingWindow,
    TipsWindow,
    WatchAdWindow,
    HangWindow,
    NpcCollectionWindow,
    NpcDetailWindow,
    NpcUnlockWindow,
    SpecialFurnitureCollectionWindow,
    SpecialFurnitureDetailWindow,
    SpecialFurnitureUnlockWindow,
    SmallFurnitureCollectionWindow,
    SmallFurnitureDetailWindow,
    JobWindow,
    JobEvtWindow,
    JobOffLineWindow,
    NormalTskWindow,
    MainTskWindow
}

/// <summary>The scene a window belongs to.</summary>
public enum ScenesType
{
    Lobby
}

/// <summary>How a window comes in: at once, with a pop, or sliding over the whole screen.</summary>
public enum AnimType
{
    None,
    Scale,
    CutScreen
}

public enum OpenAudio
{
    None,
    Open
}

public enum CloseAudio
{
    None,
    Open
}

/// <summary>Names of the buttons the windows switch on (each equals the button's GameObject name).</summary>
public static class ButtonName
{
    public const string BackBtn = "BackBtn";
    public const string CDKBtn = "CDKBtn";
    public const string CompoundBtn = "CompoundBtn";
    public const string UpBtn = "UpBtn";
    public const string Confirm = "Confirm";
    public const string WatchAdBtn = "WatchAdBtn";
}
