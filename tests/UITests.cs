// The lobby and its windows through the game's own code: the status bar following the models, the entry buttons
// and their windows, settings, the tips dialog, the redeem code; then WindowManager's rules. The lobby tests log a
// guest in against the server stand-in, tutorial off; the others run the architecture alone on a new save, the
// windows opening under the UI root view.
using Common.EventManager;
using DG.Tweening;
using FindingLoveGame;
using Game.View;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Common.Constant;

public class UITests : IDisposable
{
    /// <summary>
    /// W is the prefix Find adds to any path not starting with UIRoot, so Top and the bare window
    /// paths resolve under the workstation; N is written out in full for notice-layer objects.
    /// </summary>
    const string W = "UIRoot/workstation/", N = "UIRoot/noticestation/", Top = "LobbyWindow/SafeArea/Top/";
    /// <summary>
    /// This stays null for tests that only call NewSave, which is why Dispose uses the
    /// null-conditional call.
    /// </summary>
    ServerProcess server;

    public void Dispose() => server?.Dispose();

    static IArchitecture Game => FindingLoveGame.FindingLoveGame.Interface;
    static WindowManager Windows => WindowManager.Instance;

    void Lobby(string save)
    {
        server = new ServerProcess();
        World.Lobby(save);
    }

    /// <summary>The architecture with a new save and no scene.</summary>
    static void NewSave()
    {
        World.Fresh();
        FindingLoveGame.FindingLoveGame.InitData();
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so Shown is false both for destroyed windows
    /// and for ones parked inactive in the recycle pool.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path.StartsWith("UIRoot") ? path : W + path);
    static bool Shown(string path) => Find(path) != null;
    /// <summary>
    /// This throws rather than returning null when the object is not shown.
    /// </summary>
    static string Text(string path) => Find(path).GetComponent<Text>().text;

    /// <summary>
    /// The Shown check comes first so that a missing button fails with its path instead of inside
    /// EventSystem.Click; the single frame afterwards lets the click's handlers take effect before
    /// the caller asserts.
    /// </summary>
    static void Click(string path)
    {
        Assert.True(Shown(path), path + " is not shown");
        Assert.True(EventSystem.Click(Find(path)), path);
        Host.Frame();
    }

    [Fact]
    public void LobbyShowsTheSaveAndFollowsTheModels()
    {
        // World.Save wraps this fragment in braces to form the save file and switches the tutorial
        // off.
        Lobby("\"Money\": 9000, \"Iq\": 5, \"Eq\": 7, \"Level\": 2, \"Experience\": 30, \"RedDict\": {\"3\": [40001]}");
        Assert.Equal("9000", Text(Top + "Gold/GoldText"));
        Assert.Equal("5", Text(Top + "IQ/IQText"));
        Assert.Equal("7", Text(Top + "EQ/EQText"));
        Assert.Equal("Lv2", Text(Top + "SceneLevel/Progress/SceneLvText"));
        Assert.Equal("50%", Text(Top + "SceneLevel/Progress/ProgressText"));
        Assert.Equal("隔断房", Text(Top + "Gold/Text"));
        // Only active children are counted, so pooled or hidden cells left in the content do not
        // change the total.
        var cells = Find("LobbyWindow/Bottom/NormalFurniture/Viewport/Content").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
        Assert.Equal(Game.GetSystem<INormalFurnitureSystem>().GetNorSuiteDict().Count, cells);
        Assert.True(Shown("LobbyWindow/SafeArea/Book/SmallFurnitureBtn/RedPoint"));
        Assert.False(Shown("LobbyWindow/SafeArea/Book/NpcBtn/RedPoint"));

        // Half a second of game time lets the status bar catch up with the model changes. The gold
        // is then compared through FormatUtils.FormatMoney, because the raw "9000" check above
        // does not show how 10000 is formatted.
        Game.GetSystem<IPlayerBaseSystem>().AddMoney(1000, false);
        Game.GetModel<IPlayerBaseModel>().Iq.Value = 9;
        Game.GetModel<IPlayerBaseModel>().Eq.Value = 11;
        Game.GetSystem<IPlayerBaseSystem>().AddExperience(40);
        Host.Run(0.5f);
        Assert.Equal(FormatUtils.FormatMoney(10000), Text(Top + "Gold/GoldText"));
        Assert.Equal("9", Text(Top + "IQ/IQText"));
        Assert.Equal("11", Text(Top + "EQ/EQText"));
        Assert.Equal("Lv3", Text(Top + "SceneLevel/Progress/SceneLvText"));
    }

    [Fact]
    public void LobbyButtonsOpenTheirWindowsAndClosingAFullScreenOneBringsTheBarsBack()
    {
        Lobby("\"Level\": 2");
        // Each pair is a lobby button under LobbyWindow and the back button of the window it
        // opens; the first segment of the back path is that window's name.
        var buttons = new[]
        {
            ("SafeArea/Book/NpcBtn", "NpcCollectionWindow/SafeArea/BackBtn"),
            ("SafeArea/Book/SpecialFurnitureBtn", "SpecialFurnitureCollectionWindow/SafeArea/BackBtn"),
            ("SafeArea/Book/SmallFurnitureBtn", "SmallFurnitureCollectionWindow/Panel/BackBtn"),
            ("Bottom/RightBox/ChooseLevelBtn", "ChapterWindow/SafeArea/BackBtn"),
            ("SafeArea/SettingBtn", "SettingWindow/Panel/BackBtn"),
            ("SafeArea/JobLobbyBtn", "JobPage/SafeArea/BackButton"),
            ("SafeArea/HangBtn", "HangWindow/Panel/BackBtn"),
            ("Bottom/RightBox/QuickGameBtn", "ChatWindow/SafeArea/Top/BackBtn"),
        };
        foreach (var (button, back) in buttons)
        {
            Click("LobbyWindow/" + button);
            var window = back.Split('/')[0];
            Assert.True(Shown(window), button + " opened nothing");
            // A second of game time runs before and after each back click, so every open and close
            // finishes before the next button is tried.
            Host.Run(1);
            Click(back);
            Assert.False(Shown(window), back + " left it open");
            Host.Run(1);
        }

        // The bar's position is read before the round trip, so the check right after the close can
        // see it 200 units higher. The check after one more second then sees it slid back to where
        // it was.
        var top = Find(Top).transform;
        float y = top.localPosition.y;
        Click("LobbyWindow/SafeArea/Book/NpcBtn");
        Click("NpcCollectionWindow/SafeArea/BackBtn");
        // The comparison uses 3 decimal places, which tolerates float error in the tween.
        Assert.Equal(y + 200, top.localPosition.y, 3);
        Host.Run(1);
        Assert.Equal(y, top.localPosition.y, 3);
    }

    [Fact]
    public void SettingsSwitchesAreSavedAndTheSoundFollows()
    {
        Lobby("");
        Click("LobbyWindow/SafeArea/SettingBtn");
        const string Box = "SettingWindow/Panel/Box/";
        // Each switch is a pair of objects: clicking the "on" one hides it and shows the "…1" one,
        // which turns the switch back on.
        Click(Box + "Music/MusicBtn/MusicOnOff");
        Click(Box + "Sound/SoundBtn/SoundOnOff");
        Assert.Equal(0, Game.GetModel<IGameModel>().MusicSwitch.Value);
        Assert.Equal(0, Game.GetModel<IGameModel>().SFXSwitch.Value);
        Assert.True(Shown(Box + "Music/MusicBtn/MusicOnOff1"));
        Assert.False(Shown(Box + "Music/MusicBtn/MusicOnOff"));
        Assert.All(GameObject.Find("GameManager").GetComponents<AudioSource>(), a => Assert.Equal(0, a.volume));
        // Storage is read with a default of 1, so a 0 proves the switch was written and not just
        // left unset.
        Assert.Equal(0, Game.GetUtility<IStorage>().Load("MusicSwitch", 1));
        Assert.Equal(0, Game.GetUtility<IStorage>().Load("SFXSwitch", 1));

        Click(Box + "Music/MusicBtn/MusicOnOff1");
        Assert.Equal(1, Game.GetModel<IGameModel>().MusicSwitch.Value);
        // The opened address reaches World.Log because World.Fresh routes Host output into it.
        Click("SettingWindow/Panel/PrivacyBtn");
        Assert.Contains("[OpenURL] https://www.torraren.example/Agreement.html", World.Log);
        Click("SettingWindow/Panel/CDKBtn");
        Assert.True(Shown("ExchangeWindow"));
    }

    [Fact]
    public void TipsShowTitleAndMessageConfirmRunsTheActionOnceAndASecondDialogWorks()
    {
        NewSave();
        int runs = 0;
        // When an action is given, Confirm runs it but leaves the dialog open, so the test closes
        // it by hand. In the second dialog, which has no action, Confirm closes the window, and
        // runs stays at 1, showing the first action was not kept.
        Windows.ShowTips("提示", "第一条", () => runs++);
        Assert.Equal("提示", Text(N + "TipsWindow/Panel/Title"));
        Assert.Equal("第一条", Text(N + "TipsWindow/Panel/Msg"));
        Click(N + "TipsWindow/Panel/Confirm");
        Assert.Equal(1, runs);
        Assert.True(Shown(N + "TipsWindow"));
        Windows.CloseWindow(WindowType.TipsWindow);

        Windows.ShowTips("再次", "第二条");
        Assert.Equal("第二条", Text(N + "TipsWindow/Panel/Msg"));
        Click(N + "TipsWindow/Panel/Confirm");
        Assert.False(Shown(N + "TipsWindow"));
        Assert.Equal(1, runs);
    }

    [Fact]
    public void ExchangeTellsAnEmptyCodeFromAnInvalidOneAndClearsIt()
    {
        NewSave();
        // The exchange window opens under the workstation, while its banner messages appear under
        // the notice station.
        Windows.OpenWindow(WindowType.ExchangeWindow);
        Click("ExchangeWindow/Panel/ExchangeBtn");
        Assert.Equal("空的兑换码", Text(N + "BannerTips"));
        Find("ExchangeWindow/Panel/InputField").GetComponent<InputField>().Type("VIP888");
        Click("ExchangeWindow/Panel/ExchangeBtn");
        Assert.Equal("兑换码无效", Text(N + "BannerTips"));
        // There is exactly one banner, so the second message replaced the first rather than
        // stacking on it.
        Assert.Single(Find("UIRoot/noticestation").transform.Cast<Transform>(), t => t.name == "BannerTips");
        Assert.Equal("", Text("ExchangeWindow/Panel/InputField/Text"));
        Host.Run(1.5f);
        Assert.False(Shown(N + "BannerTips"));
        Click("ExchangeWindow/Panel/CancelBtn");
        Assert.False(Shown("ExchangeWindow"));
    }

    [Fact]
    public void AResidentWindowIsReusedAndANonResidentOneRebuilt()
    {
        NewSave();
        // TipsWindow is resident: Close parks its root inactive in UIRoot.recyclePool, and
        // reopening returns the same instance and root, moved back under the notice station.
        var tips = Windows.OpenWindow(WindowType.TipsWindow);
        var root = tips.GetRoot();
        tips.Close();
        Host.Frame();
        // Unity's bool conversion on the root is true only while the object has not been
        // destroyed.
        Assert.True(root);
        Assert.False(root.gameObject.activeSelf);
        Assert.Equal(UIRoot.recyclePool, root.parent);
        Assert.Same(tips, Windows.OpenWindow(WindowType.TipsWindow));
        Assert.Same(root, tips.GetRoot());
        Assert.Equal(UIRoot.noticestation, root.parent);

        var exchange = Windows.OpenWindow(WindowType.ExchangeWindow);
        var first = exchange.GetRoot();
        // ExchangeWindow is not resident: CloseWindow drops it from the manager at once, but its
        // root is destroyed only by the next frame, so a reopen builds a new instance.
        Windows.CloseWindow(WindowType.ExchangeWindow);
        Assert.Null(Windows.GetWindow<ExchangeWindow>(WindowType.ExchangeWindow));
        Host.Frame();
        Assert.False(first);
        var again = Windows.OpenWindow(WindowType.ExchangeWindow);
        Assert.NotSame(exchange, again);
        Assert.True(again.GetRoot().gameObject.activeInHierarchy);
        Assert.Same(again, Windows.GetWindow<ExchangeWindow>(WindowType.ExchangeWindow));
    }

    [Fact]
    public void CloseWindowClosesThatTypeOnlyAndOnlyAFullScreenCloseSendsOnFullScrUIClose()
    {
        NewSave();
        int sent = 0;
        EventManager.AddListener(EventName.OnFullScrUIClose, m => sent++);
        Windows.OpenWindow(WindowType.SettingWindow);
        Windows.OpenWindow(WindowType.ExchangeWindow);
        // Closing the settings window a second time and closing a HangWindow that was never opened
        // change nothing, and none of these closes sends the event.
        Windows.CloseWindow(WindowType.SettingWindow);
        Windows.CloseWindow(WindowType.SettingWindow);
        Windows.CloseWindow(WindowType.HangWindow);
        Host.Frame();
        Assert.False(Shown("SettingWindow"));
        Assert.True(Shown("ExchangeWindow"));
        Assert.Equal(0, sent);

        // MainTskWindow's root is named MainTaskPage. Its close sends the event with no frame in
        // between, so the count is already 1 right after CloseWindow returns.
        Windows.OpenWindow(WindowType.MainTskWindow);
        Assert.True(Shown("MainTaskPage"));
        Windows.CloseWindow(WindowType.MainTskWindow);
        Assert.Equal(1, sent);
    }
}
