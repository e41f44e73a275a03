// The login jobs through the game's own scenes and windows against the server stand-in (the Start scene, the
// lobby login, the login windows, the cloud save, the minors' limit), then the rules: the newer of cloud and
// local save by UT, a child's days and hours.
using FindingLoveGame;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class LoginTests : IDisposable
{
    /// <summary>
    /// Window roots under the workstation, and the panels of the enter-game and real-name windows.
    /// </summary>
    const string W = "UIRoot/workstation/", Enter = W + "EnterGameWin/Panel/", Form = W + "RealNameWin/Panel/";
    readonly ServerProcess server = new ServerProcess();

    /// <summary>
    /// xUnit runs this constructor before each test, so every test begins with World.Fresh.
    /// </summary>
    public LoginTests() => World.Fresh();
    public void Dispose() => server.Dispose();

    /// <summary>A new start of the app, with the tutorial off.</summary>
    static void NewProcess()
    {
        World.NewProcess();
        PlayerPrefs.SetInt("closeGuide", 1);
    }

    static string SaveFile => Path.Combine(Application.persistentDataPath, "SaveData.es3");

    /// <summary>
    /// The save is given as key fragments and wrapped in braces into one JSON object; null keeps
    /// whatever file is there, and a negative loginType leaves the stored last login type alone.
    /// </summary>
    static void Start(string scene, string save = null, int loginType = -1)
    {
        NewProcess();
        if (save != null) File.WriteAllText(SaveFile, "{" + save + "}");
        if (loginType >= 0) PlayerPrefs.SetInt(LoginUIWin.LAST_LOGIN_TYPE_LB, loginType);
        Host.StartScene(scene);
    }

    static GameObject Find(string path) => GameObject.Find(path);
    static string Text(string path) => Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Invokes the button's onClick directly, with no raycast and no wait for the object, then
    /// advances one frame.
    /// </summary>
    static void Click(string path) { Find(path).GetComponent<Button>().onClick.Invoke(); Host.Frame(); }
    static bool InLobby => Find(W + "LobbyWindow") != null;
    /// <summary>
    /// All notice texts are joined with |, so Contains finds a banner anywhere in the layer.
    /// </summary>
    static string Banners => string.Join("|", Find("UIRoot/noticestation").GetComponentsInChildren<Text>().Select(t => t.text));
    static bool Tips => Find("UIRoot/noticestation/TipsWindow") != null;

    [Fact]
    public void StartSceneRegistersLogsInAndClearsTheGuest()
    {
        const string label = "Canvas/LoginTxt";
        Start("Start");
        // With no account stored, the label reads its no-UID text.
        World.Until(() => Text(label) == "存档无UID：");
        Click("Canvas/ButtonGuest");
        World.Until(() => Text(label).StartsWith("游客登录成功"));
        long uid = NetworkFun.GetIns.CurrRAL.UID;
        // Auto login with the stored guest account reports that same UID.
        Click("Canvas/ButtonAuto");
        World.Until(() => Text(label) == $"自动登录成功:{uid}\n点击《Start》进入游戏");
        Click("Canvas/ButtonWX");
        World.Until(() => Text(label).StartsWith("微信登录成功"));
        // WeChat login gives a different account from the guest one.
        Assert.NotEqual(uid, NetworkFun.GetIns.CurrRAL.UID);

        // A restart keeps the stored UID; Clear removes it, so the start after that is back to no
        // UID.
        Start("Start");
        World.Until(() => Text(label).StartsWith($"本地已有UID：{uid}"));
        Click("Canvas/ButtonClear");
        Start("Start");
        World.Until(() => Text(label) == "存档无UID：");
        Click("Canvas/Start");
        Assert.Equal("Loading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LobbyLoginRegistersAGuestFirstThenLogsTheSameOneIn()
    {
        Start("Lobby");
        Host.Frame();
        // The version label is set within the first frame, before login finishes.
        Assert.Equal("版本号：100", Text(W + "LoginUI/Version"));
        World.Until(() => InLobby);
        long uid = NetworkFun.GetIns.CurrRAL.UID;
        // The first run registers a guest and stores that login type, so the second start logs the
        // same guest in.
        Assert.Equal((int)LoginAcType.Guest, PlayerPrefs.GetInt(LoginUIWin.LAST_LOGIN_TYPE_LB));
        Start("Lobby");
        World.Until(() => InLobby);
        Assert.Equal(uid, NetworkFun.GetIns.CurrRAL.UID);
    }

    static void ToRealNameForm()
    {
        // Pressing start on the enter window of a WeChat login leads to the real-name form.
        World.Until(() => Find(W + "EnterGameWin") != null);
        Click(Enter + "StartBtn");
        World.Until(() => Find(W + "RealNameWin") != null);
    }

    static void Submit(string id, string name = "张三")
    {
        // The fields are set directly, and Click then submits them.
        Find(Form + "IdInput").GetComponent<InputField>().text = id;
        Find(Form + "NameInput").GetComponent<InputField>().text = name;
        Click(Form + "SubmitBtn");
    }

    [Fact]
    public void WeChatLoginGoesThroughTheWindowsAndAnAdultEnters()
    {
        Start("Lobby", loginType: (int)LoginAcType.WeiXin);
        World.Until(() => Find(W + "EnterGameWin") != null);
        // A WeChat login shows its account name and icon; exiting and choosing guest switches the
        // icon and logs in.
        Assert.StartsWith("微信用户", Text(Enter + "NameTxt"));
        Assert.Equal("denglu_icon4", Find(Enter + "IcoImg").GetComponent<Image>().sprite.name);
        Click(Enter + "ExitBtn");
        Click(W + "ChooseWayWin/Panel/BtnList/GuestBtn");
        Assert.Equal("denglu_icon3", Find(Enter + "IcoImg").GetComponent<Image>().sprite.name);
        Assert.Contains("登入成功", Banners);
        Click(Enter + "ExitBtn");
        Click(W + "ChooseWayWin/Panel/BtnList/WXBtn");
        ToRealNameForm();
        // An empty ID and name are refused with a banner, and the form stays open.
        Submit("", "");
        Assert.Contains("请填写正确身份信息", Banners);
        // A valid ID born in 1990 marks the player an adult and enters the lobby.
        Submit(World.IdNumber(new DateTime(1990, 5, 17)));
        World.Until(() => InLobby);
        Assert.Contains("实名认证成功！", Banners);
        Assert.Equal((int)RealNameType.Adult, TheGameUtils.PBM.RealNameStatus.Value);
    }

    [Fact]
    public void RealNameFormRejectsABadIdGoesBackAndMarksAChild()
    {
        Start("Lobby", loginType: (int)LoginAcType.WeiXin);
        ToRealNameForm();
        var id = World.IdNumber(new DateTime(1990, 5, 17));
        // Puts a different digit, 1 or 2, in the 18th place, so the ID's check character no longer
        // matches.
        Submit(id[..17] + (id[17] == '1' ? '2' : '1'));
        World.Until(() => Banners.Contains("请填写正确身份信息"));
        Click(Form + "BackBtn");
        Click(W + "ChooseWayWin/Panel/BtnList/WXBtn");
        ToRealNameForm();
        // A valid ID born ten years ago marks the player a child.
        Submit(World.IdNumber(DateTime.Today.AddYears(-10)));
        World.Until(() => Banners.Contains("实名认证成功！"));
        Assert.Equal((int)RealNameType.Child, TheGameUtils.PBM.RealNameStatus.Value);
    }

    [Fact]
    public void ARealNameCheckBeforeTheSaveIsLoadedLoadsItSetsTheStatusAndEnters()
    {
        Start("Lobby", loginType: (int)LoginAcType.WeiXin);
        World.Until(() => Find(W + "EnterGameWin") != null);                  // logged in, the save not loaded yet
        // Opens the form by hand before the save is read; submitting must still load the save and
        // set the status.
        WindowManager.Instance.OpenWindow(WindowType.RealNameWin);
        Submit(World.IdNumber(new DateTime(1990, 5, 17)));
        World.Until(() => InLobby);
        Assert.Equal((int)RealNameType.Adult, TheGameUtils.PBM.RealNameStatus.Value);
    }

    [Fact]
    public void JoinUsAcceptOpensTheLoginWaysAndItsLinksOpenThePages()
    {
        Start("Lobby");
        World.Until(() => InLobby);
        WindowManager.Instance.OpenWindow(WindowType.JoinUsWin);
        // Each link opens its page, which the host records as an OpenURL line in the log.
        Click(W + "JoinUsWin/Panel/Url1");
        Click(W + "JoinUsWin/Panel/Url2");
        Assert.Contains("[OpenURL] http://www.game-terms.example/privacys.html", World.Log);
        // Accepting closes the window and opens the login choices.
        Click(W + "JoinUsWin/Panel/AcceptBtn");
        Assert.Null(Find(W + "JoinUsWin"));
        Assert.NotNull(Find(W + "ChooseWayWin/Panel/BtnList/WXBtn"));
    }

    [Fact]
    public void OnlineSaveUploadsAndALostLocalFileComesBackFromTheServer()
    {
        // Experience 7 marks this save; the online save command uploads it, and the log line
        // confirms the upload.
        Start("Lobby", "\"Experience\": 7");
        World.Until(() => InLobby);
        FindingLoveGame.FindingLoveGame.Interface.SendCommand(new SaveDataCommand(NetStatus.Online));
        World.Until(() => World.Log.Contains("存档上传:1"));
        // With the local file gone, the next start fetches the cloud save and writes it back to
        // disk.
        File.Delete(SaveFile);
        Start("Lobby");
        World.Until(() => InLobby);
        Assert.Equal(7, TheGameUtils.PBM.Experience.Value);
        Assert.True(File.Exists(SaveFile));
    }

    [Theory]
    [InlineData(0, 3590)]    // today: the count goes on to the limit
    [InlineData(-1, 0)]      // a new day: it starts again
    public void AChildsPlayTimeCountsEachSecondUpToTheLimit(int lastDay, int from)
    {
        // LastTime today or yesterday in local time, which decides whether the count carries on.
        var last = DateTimeOffset.Now.AddDays(lastDay).ToUnixTimeSeconds();
        Start("Lobby", $"\"RealNameStatus\": 2, \"ChildGameTime\": 3590, \"LastTime\": \"{last}\"");
        World.Until(() => InLobby);
        // 5.5 s in the lobby add 4 or 5 seconds to the count.
        Host.Run(5.5f);
        Assert.InRange(TheGameUtils.PBM.ChildGameTime.Value, from + 4, from + 5);
        // Six more seconds: 3590 plus about 11 passes the limit and shows the tip, while a count
        // restarted at 0 stays far below it.
        Host.Run(6);
        Assert.Equal(from > 0, Tips);
        if (from == 0) return;
        Assert.StartsWith("根据国家规定", Text("UIRoot/noticestation/TipsWindow/Panel/Msg"));
        // Confirming the tip asks the app to quit.
        Click("UIRoot/noticestation/TipsWindow/Panel/Confirm");
        Assert.True(Host.QuitRequested);
    }

    [Theory]
    [InlineData("100", "200", 5)]   // cloud newer
    [InlineData("200", "200", 5)]   // a tie goes to the cloud
    [InlineData("300", "200", 3)]   // local newer
    public void TheNewerOfCloudAndLocalSaveWinsByUT(string localUT, string cloudUT, int experience)
    {
        NewProcess();
        bool registered = false;
        // A guest account is registered first, so the cloud save below belongs to it.
        NetworkFun.GetIns.GuestLogin(_ => registered = true);
        World.Until(() => registered);
        // The cloud record's GameData is the save JSON as a string, here with UT cloudUT and
        // Experience 5.
        var cloud = new Dictionary<string, string> { ["GameData"] = $"{{\"UT\": \"{cloudUT}\", \"Experience\": 5}}" };
        NetworkFun.GetIns.SaveData(JsonMapper.ToJson(cloud));
        World.Until(() => World.Log.Contains("存档上传:1"));
        // Then the local save with its own UT and Experience 3 logs the same guest in; the
        // Experience that loads shows which save won.
        Start("Lobby", $"\"UT\": \"{localUT}\", \"Experience\": 3", (int)LoginAcType.Guest);
        World.Until(() => InLobby);
        Assert.Equal(experience, TheGameUtils.PBM.Experience.Value);
    }

    [Theory]
    [InlineData(19)]   // the hour before: never
    [InlineData(20)]   // from 20 to 21: on Friday to Sunday only
    public void AChildEntersOnlyFridayToSundayFrom20To21(int hour)
    {
        var tz = Environment.GetEnvironmentVariable("TZ");
        // With UTC at 10 and hour 20: (19 - 10) % 24 = 9, (9 + 36) % 24 - 12 = 9, plus 20 - 19
        // gives 10, and 10 + 10 = 20; adding 36 keeps the result in -12..12 even when % gives a
        // negative.
        int ahead = ((19 - DateTime.UtcNow.Hour) % 24 + 36) % 24 - 12 + hour - 19; // hours ahead of UTC where it is that hour now
        // Etc/GMT names carry the opposite sign, so Etc/GMT-10 is ten hours ahead of UTC.
        Environment.SetEnvironmentVariable("TZ", ahead >= 0 ? $"Etc/GMT-{ahead}" : $"Etc/GMT+{-ahead}");
        // Clears the cached local zone so that DateTime.Now uses the new TZ.
        TimeZoneInfo.ClearCachedData();
        try
        {
            Start("Lobby", "\"RealNameStatus\": 2", (int)LoginAcType.WeiXin);
            World.Until(() => Find(W + "EnterGameWin") != null);
            Click(Enter + "StartBtn");
            World.Until(() => InLobby || Tips);
            var now = DateTime.Now;
            // A child enters only on Friday, Saturday or Sunday during hour 20; at hour 19, never.
            Assert.Equal(now.DayOfWeek is DayOfWeek.Friday or DayOfWeek.Saturday or DayOfWeek.Sunday && now.Hour == 20, InLobby);
            if (InLobby) return;
            // Otherwise, confirming the refusal tip goes back to the enter window.
            Click("UIRoot/noticestation/TipsWindow/Panel/Confirm");
            Assert.NotNull(Find(W + "EnterGameWin"));
        }
        finally
        {
            // Restores the machine's zone for the tests that follow.
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
        }
    }
}
