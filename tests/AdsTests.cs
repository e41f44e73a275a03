// Ads and their remote switches, analytics, screenshot and share, sound and the small scripts, through the game's code.
using System.Buffers.Binary;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using FindingLoveGame;
using QFramework;
using ShootingEditor2D;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each test starts a new world with World.Fresh, advances it with Host.Frame, Host.Run or
/// World.Until, and reads the results from game objects, fields and World.Log. The architecture
/// behind Arch persists across worlds, so a test that needs a clean ad policy calls FreshAds.
/// </summary>
public class AdsTests
{
    static IArchitecture Arch => FindingLoveGame.FindingLoveGame.Interface;

    // The architecture outlives a world: a fresh clock and ad policy for this one.
    static mADSystem FreshAds()
    {
        Arch.RegisterSystem<ITimeSystem>(new TimeSystem());
        var ads = new mADSystem();
        // Registering under the interface types puts these instances where later
        // GetSystem<IADSystem2> calls, such as the canSplash check in the callback test, look them
        // up.
        Arch.RegisterSystem<IADSystem2>(ads);
        return ads;
    }

    [Fact]
    public void ControlAnswerSetsTheSwitchesAndTheSookieGoesBackNextStart()
    {
        World.Fresh();
        using var server = new ServerProcess();
        var ads = FreshAds();
        // Adding RequestFunc is what starts the request to the server. It goes on a GameObject
        // named "RewardListener", the same name the ad callback tests use.
        new GameObject("RewardListener").AddComponent<RequestFunc>();
        // World.Until keeps stepping frames until the condition holds. The stored "sookie" pref is
        // the sign that the answer arrived and was applied.
        World.Until(() => PlayerPrefs.HasKey("sookie"));
        Assert.Equal("{\"uid\":\"s1\"}", PlayerPrefs.GetString("sookie"));
        Assert.Equal((30f, 0f, 0.5f, 1f, 90f, 0f, 30f), (ads.c02, ads.c03, ads.j07, ads.j08, ads.q01, ads.q02, ads.k03));
        Assert.True(ads.a01 && ads.a02 && ads.a14 && ads.k01);
        // Zeroing c02 means the wait below can end only when a second request's answer writes 30
        // back. That shows the switches are applied on every start, not only the first.
        ads.c02 = 0;
        new GameObject("RewardListener").AddComponent<RequestFunc>();
        World.Until(() => ads.c02 == 30);
        Assert.Equal("{\"uid\":\"s1\"}", PlayerPrefs.GetString("sookie")); // the server knew the sookie sent back
    }

    [Fact]
    public void ABadValueInTheAnswerLeavesTheFieldsAfterItUnset()
    {
        World.Fresh();
        var ads = FreshAds();
        // A listener on port 0 gets a free loopback port from the system. It is stopped once the
        // number is read, so HttpListener can take that port.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var http = new HttpListener();
        // The assignment inside the call points NetworkSglt.ServerUrl at this listener and
        // registers the same string as its prefix.
        http.Prefixes.Add(NetworkSglt.ServerUrl = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/");
        port.Stop();
        http.Start();
        // The answer is written with single quotes and turned into valid JSON by the Replace.
        // Where q01 expects a number, it holds the string "soon".
        var answer = Encoding.UTF8.GetBytes("{'data':{'sookie':{'uid':'x'},'params':{'xqnxsr_tjjl':{'a01':false,'a02':false,'a14':false}," +
            "'xqnxsr_AD':{'c02':5,'c03':1,'j07':0.25,'j08':2,'q01':'soon','q02':3,'k01':false,'k03':9}}}}".Replace('\'', '"'));
        // GetContextAsync is called once, so only the first request is served. The continuation
        // writes the whole answer and then closes the response.
        _ = http.GetContextAsync().ContinueWith(t => { t.Result.Response.OutputStream.Write(answer); t.Result.Response.Close(); });
        new GameObject("RewardListener").AddComponent<RequestFunc>();
        World.Until(() => PlayerPrefs.HasKey("sookie"));
        http.Stop();
        Assert.False(ads.a01 || ads.a02 || ads.a14);
        // Fields that come before q01 in the answer take their new values, for example c02 5 and
        // j07 0.25, while q01 and the fields after it keep their defaults.
        Assert.Equal((5f, 1f, 0.25f, 2f), (ads.c02, ads.c03, ads.j07, ads.j08));
        Assert.Equal((60f, 0f, true, 15f), (ads.q01, ads.q02, ads.k01, ads.k03)); // "soon" threw: the defaults stay
    }

    [Fact]
    public void ScaleAnimaShowsHandIconAndPulseByTheSwitches()
    {
        World.Fresh();
        var ads = FreshAds();
        (ads.a01, ads.a02, ads.j07) = (false, true, 1);
        var btn = new GameObject("HangBtn");
        new GameObject("GuideSpine").transform.SetParent(btn.transform);
        new GameObject("Image").transform.SetParent(btn.transform);
        btn.AddComponent<scaleAnima>();
        Host.Run(0.5f);
        Assert.False(btn.transform.Find("GuideSpine").gameObject.activeSelf);
        Assert.True(btn.transform.Find("Image").gameObject.activeSelf);
        Assert.True(btn.transform.localScale.x > 1.01f);
    }

    [Fact]
    public void InterstitialAndFullVideoEachKeepTheirOwnWindow()
    {
        // c02 and q01 get different values, 20 seconds for interstitials and 60 for full videos,
        // so the two windows can be told apart.
        var ads = new mADSystem { c02 = 20, q01 = 60 };
        var type = new[] { mADSystem.ECAdType.Interstitial, mADSystem.ECAdType.Interstitial, mADSystem.ECAdType.FullVideo,
            mADSystem.ECAdType.FullVideo, mADSystem.ECAdType.RewardVideo };
        // Because a passing check opens that type's window, call order matters. The first
        // interstitial and the first full video pass, and the repeat of each is refused inside its
        // own window. A reward video is answered false.
        Assert.Equal(new[] { true, false, true, false, false }, type.Select(ads.checkFullAdTime));
        ads.c02 = 0;
        // With c02 at 0, the interstitial that was just refused passes at once, so its window
        // length comes from c02 alone.
        Assert.True(ads.checkFullAdTime(mADSystem.ECAdType.Interstitial));
    }

    [Fact]
    public void AnInterstitialIsThrottledForExactlyItsC02Seconds()
    {
        var ads = new mADSystem { c02 = 30 };
        // InterstitialADLastTime is private, so reflection places the previous interstitial a
        // chosen number of seconds in the past.
        var last = typeof(mADSystem).GetField("InterstitialADLastTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        last.SetValue(ads, TimeUtil.GetTimeStamp(true) - 28);                 // the last one 28 s ago
        // 28 seconds ago is still inside a 30-second c02, so the ad is refused. 31 seconds ago, on
        // the next call, is outside the window and passes.
        Assert.False(ads.checkFullAdTime(mADSystem.ECAdType.Interstitial));
        last.SetValue(ads, TimeUtil.GetTimeStamp(true) - 31);
        Assert.True(ads.checkFullAdTime(mADSystem.ECAdType.Interstitial));
    }

    [Fact]
    public void AdCallsCallBackAtOnceEvenThrottledOrAfterTheirDelay()
    {
        World.Fresh();
        var ads = FreshAds();
        int done = 0;
        // The second interstitial falls inside the first one's window. Even so, done reaches 3 at
        // once, so each callback runs straight away whether its ad was shown or throttled.
        ads.ShowInterstitialAd(() => done++);
        ads.ShowInterstitialAd(() => done++);
        ads.ShowFullVideoAd(() => done++);
        Assert.Equal(3, done);
        Assert.False(ads.canSplash);
        // j08 = 1 delays the reward video's callback by about a second. After 0.5 s done is still
        // 3; after 1.2 s in all it is 4.
        ads.j08 = 1;
        ads.ShowRewardVideoAd(() => done++);
        Host.Run(0.5f);
        Assert.Equal(3, done);
        Host.Run(0.7f);
        Assert.Equal(4, done);
    }

    [Fact]
    public void HostCallbacksRouteToTheirActions()
    {
        World.Fresh();
        // canSplash starts false, so the check after the close shows that the close set it back to
        // true.
        FreshAds().canSplash = false;
        var go = new GameObject("RewardListener");
        go.AddComponent<RewardListener>();
        var got = new List<string>();
        RewardListener.RewardEvent = () => got.Add("reward");
        RewardListener.CloseCallBack = () => got.Add("close");
        RewardListener.ErrorCallBack = () => got.Add("error");
        go.SendMessage("OnReceiveAdWillShow", "0");
        // The will-show message records nothing, because WillShowEvent is not assigned in this
        // test.
        Assert.Empty(got);
        Host.Frame(); // on the main thread
        go.SendMessage("OnReceiveAdReward", "0");
        // A close with "1" that follows a reward adds no "close" entry, and it turns canSplash on.
        go.SendMessage("OnReceiveAdDidClose", "1");
        Assert.Equal(new[] { "reward" }, got);
        Assert.True(Arch.GetSystem<IADSystem2>().canSplash);
        // The callbacks are assigned again before the second round. With them set, a close with
        // "1" records "close", a failure with "8" records "error", and the close with "8" after it
        // records nothing more.
        RewardListener.CloseCallBack = () => got.Add("close");
        RewardListener.ErrorCallBack = () => got.Add("error");
        go.SendMessage("OnReceiveAdDidClose", "1");
        go.SendMessage("OnReceiveAdDidFailWithError", "8");
        go.SendMessage("OnReceiveAdDidClose", "8");
        Assert.Equal(new[] { "reward", "close", "error" }, got);
    }

    [Fact]
    public void ARewardComesOnlyFromTheRewardCallbackAndEachFailedVideoEndsTheWait()
    {
        World.Fresh();
        FreshAds();
        var go = new GameObject("RewardListener");
        go.AddComponent<RewardListener>();
        var got = new List<string>();
        RewardListener.RewardEvent = () => got.Add("reward");
        RewardListener.WillShowEvent = () => got.Add("shown");
        go.SendMessage("OnReceiveAdWillShow", "0");
        go.SendMessage("OnReceiveAdWillShow", "0");                   // back from the background while it plays
        Host.Frame();
        go.SendMessage("OnReceiveAdReward", "0");
        // Two will-show messages give one "shown", and the reward arrives only through
        // OnReceiveAdReward.
        Assert.Equal(new[] { "shown", "reward" }, got);
        for (int i = 0; i < 2; i++)                                   // the full-screen video fails twice
        {
            // ErrorCallBack is set anew before each failure, and each failure records its own
            // "error" after the next frame.
            RewardListener.ErrorCallBack = () => got.Add("error");
            go.SendMessage("OnReceiveAdDidFailWithError", "8");
            Host.Frame();
        }
        // RewardEvent is set again so that a reward paid for the failed load would show up. The
        // final list has no extra "reward" and no third "error".
        RewardListener.RewardEvent = () => got.Add("reward");
        go.SendMessage("OnReceiveAdDidFailWithError", "0");           // a reward video fails to load
        Host.Frame();
        Assert.Equal(new[] { "shown", "reward", "error", "error" }, got);
    }

    [Fact]
    public void AnalyticsFireOncePerSaveUnlessRepeatable()
    {
        // The same calls run in two fresh worlds, so the one-time event fires once per save, not
        // once overall.
        for (int save = 1; save <= 2; save++)
        {
            World.Fresh();
            var bury = Arch.GetSystem<IBuryPointSystem>();
            // With false, the event is logged once: the repeat writes nothing, and storage holds 1
            // under the event id.
            bury.UpLoadData("xqgame_4", false);
            bury.UpLoadData("xqgame_4", false);
            // Without the second argument, the event is logged on every call, here twice.
            bury.UpLoadData("xqgame_3");
            bury.UpLoadData("xqgame_3");
            Assert.Single(World.Log, "一次性触发埋点");
            Assert.Equal(2, World.Log.Count(l => l == "重复触发埋点"));
            Assert.Equal(1, Arch.GetUtility<IStorage>().Load("xqgame_4", 0));
        }
        var ids = Arch.GetSystem<IBuryPointSystem>();
        // The lookups map numeric ids and parts to event names. Ids with no name, such as 1101,
        // part 5 of 2 and part 41 of 4, give an empty string.
        Assert.Equal(new[] { "xqgame_11", "", "xqgame_49", "", "xqnew_7", "xqgame_75", "" }, new[] { ids.InfoId(1001), ids.InfoId(1101),
            ids.FirstBelongPart(2, 1), ids.FirstBelongPart(2, 5), ids.BelongPart(1, 3), ids.BelongPart(4, 40), ids.BelongPart(4, 41) });
    }

    [Fact]
    public void ScreenshotWritesThePngOfTheCameraThenSharesIt()
    {
        World.Fresh();
        // The path is set before the click, so the file is written under persistentDataPath where
        // it is read back.
        TheGameUtils.SCREEN_SHOT_URL = Path.Combine(Application.persistentDataPath, "screenshot.png");
        new GameObject("MainCameraForShot").AddComponent<Camera>().backgroundColor = new Color(1, 0.5f, 0);
        var shot = new GameObject("ScreenshotBtn").AddComponent<ScreenshotSc>();
        Host.Frame();
        EventSystem.Click(shot.gameObject);
        Host.Frame();
        var png = File.ReadAllBytes(TheGameUtils.SCREEN_SHOT_URL);
        // The PNG IHDR chunk stores width and height as big-endian integers at bytes 16 and 20 (8
        // signature bytes, then 4 for length and 4 for type). Here they give 2160 by 1350.
        Assert.Equal((2160, 1350), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
        var idat = new MemoryStream();
        // The IDAT length sits at byte 33, right after the signature and the 25-byte IHDR chunk.
        // Its zlib data starts 8 bytes later, at 41.
        new ZLibStream(new MemoryStream(png, 41, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(33))), CompressionMode.Decompress).CopyTo(idat);
        // Each row begins with a filter byte, then three bytes per pixel. Color(1, 0.5, 0) gives
        // 255, then 0.5 × 255 = 127.5 rounded to 128, then 0.
        Assert.Equal(new byte[] { 0, 255, 128, 0 }, idat.ToArray()[..4]); // filter byte, then an orange pixel
        Host.Run(1.9f);
        var win = GameObject.Find("UIRoot/workstation/ShareImgWin").transform;
        // The share window's image must use the very texture the screenshot script keeps in
        // CurrTexture2D.
        Assert.Same(shot.CurrTexture2D, win.Find("Panel/Img").GetComponent<Image>().sprite.texture);
        EventSystem.Click(win.Find("Panel/ShareBtn").gameObject);
        Assert.Contains($"[Android] com.unity3d.player.UnityPlayerActivity.ShareImg({TheGameUtils.SCREEN_SHOT_URL})", World.Log);
        // The banner text appears once another 1.1 s has run after the share click.
        Host.Run(1.1f);
        Assert.Equal("分享成功", GameObject.Find("UIRoot/noticestation/BannerTips").GetComponent<Text>().text);
    }

    [Fact]
    public void MusicLoopsSoundsFollowTheSwitchAndTheHangDotTheUsesLeft()
    {
        World.Fresh();
        // The offline load fills the models before RedPointSc and SoundManager read them.
        Arch.SendCommand(new LoadingCloudDataCommand(NetStatus.Offline, () => { }));
        // Reading Instance creates the red point singleton before the frame in which HangBtn
        // appears.
        _ = RedPointSc.Instance;
        Host.Frame();
        var hang = new GameObject("HangBtn", typeof(RectTransform));
        new GameObject("Sound").AddComponent<SoundManager>();
        Host.Frame();
        Assert.Contains("[Audio] Sound: play music_bg (loop), volume 1", World.Log);
        // While hang uses remain, a red point instance sits under HangBtn.
        Assert.NotNull(hang.transform.Find("RedPoint(Clone)"));
        Arch.SendCommand(new PlaySoundCommand(SoundType.WinSound));
        // Setting SFXSwitch to 0 between the two commands lets the win sound play and drops the
        // fail sound.
        Arch.GetModel<IGameModel>().SFXSwitch.Value = 0;
        Arch.SendCommand(new PlaySoundCommand(SoundType.FailSound));
        Assert.Contains("[Audio] Sound: play once win, volume 1", World.Log);
        Assert.DoesNotContain(World.Log, l => l.Contains("play once fail"));
        // Once HangNumber reaches 0, the red point is gone by the next frame.
        Arch.GetModel<IPlayerBaseModel>().HangNumber.Value = 0;
        Host.Frame();
        Assert.Null(hang.transform.Find("RedPoint(Clone)"));
    }

    [Fact]
    public void CursorFollowsTheMouseAndSafeAreaFitsTheScreen()
    {
        World.Fresh();
        new GameObject("Camera").AddComponent<Camera>();
        var cursor = new GameObject("Cursor").AddComponent<Cursor>();
        Input.mousePosition = new Vector3(1080, 1920, 0); // the top-right corner, 5 units from the camera
        Host.Run(2);
        // The expected point fits a camera that shows 5 units above and below its centre on a
        // 1080×1920 screen: y = 5, x = 5 × 1080 / 1920 = 2.8125, and z is the 5-unit depth. Two
        // seconds are run before checking.
        Assert.True(Vector3.Distance(new Vector3(2.8125f, 5, 5), cursor.transform.position) < 0.001f);
        var panel = new GameObject("SafeArea", typeof(RectTransform)).AddComponent<SafeArea>().GetComponent<RectTransform>();
        // The panel's anchors span the whole parent.
        Assert.Equal((Vector2.zero, Vector2.one), (panel.anchorMin, panel.anchorMax));
        var full = Screen.safeArea;
        // On a 1920-high screen this area gives anchors at 96 / 1920 = 0.05 and (96 + 1728) / 1920
        // = 0.95. x stays 0 to 1 because the width is full.
        Screen.safeArea = new Rect(0, 96, 1080, 1728); // a notch and a home bar
        Host.Frame();
        // The full area is restored right after the frame so later tests don't inherit it. The
        // anchors set during the frame keep their values.
        Screen.safeArea = full;
        Assert.Equal((new Vector2(0, 0.05f), new Vector2(1, 0.95f)), (panel.anchorMin, panel.anchorMax));
    }

    [Fact]
    public void CutEffectCoversCallsBackThenLeavesForThePool()
    {
        World.Fresh();
        var poolGo = new GameObject("Pools");
        // The object is inactive while SpawnPool is added, so poolName is set before the
        // component's Awake runs on activation.
        poolGo.SetActive(false);
        var pool = poolGo.AddComponent<PathologicalGames.SpawnPool>();
        pool.poolName = "MyPool";
        poolGo.SetActive(true);
        var cut = pool.Spawn(new GameObject("CutSrcEff", typeof(RectTransform), typeof(CutSrcEffSc)).transform).GetComponent<CutSrcEffSc>();
        float coveredAt = float.NaN;
        cut.Show(() => coveredAt = cut.transform.localPosition.x);
        // Show places the effect at x -300 at once.
        Assert.Equal(-300, cut.transform.localPosition.x);
        Host.Run(0.6f);
        // At 0.6 s the callback has run with the effect at x 0, and the effect is mirrored (scale
        // x -1).
        Assert.Equal((0f, -1f), (coveredAt, cut.transform.localScale.x));
        Host.Run(0.6f);
        Assert.Equal((300f, 1f), (cut.transform.localPosition.x, cut.transform.localScale.x));
        // After 1.2 s in all, the effect rests at x 300 with normal scale and has been moved under
        // UIRoot.recyclePool.
        Assert.Same(UIRoot.recyclePool, cut.transform.parent);
    }

    [Fact]
    public void PangleRewardsAtOnceWithoutAdsElseOnlyWhenTheAdClosesRewarded()
    {
        World.Fresh();
        int rewards = 0;
        Singleton<OtherDataManager>.Instance.HotSwitch = false;
        // With HotSwitch off, the reward is paid as soon as ShowRewardAd is called.
        PangleSgltSc.Instance.ShowRewardAd(default, () => rewards++);
        Singleton<OtherDataManager>.Instance.HotSwitch = true;
        PangleSgltSc.Instance.ShowRewardAd(default, () => rewards++);
        // With HotSwitch on, a close that comes before RewardAble is set pays nothing, so rewards
        // stays at 1.
        PangleSgltSc.Instance.OnAdClose();
        Host.Run(0.2f);
        Assert.Equal(1, rewards);
        PangleSgltSc.Instance.ShowRewardAd(default, () => rewards++);
        // Setting RewardAble before the close lets that close pay the reward.
        PangleSgltSc.Instance.RewardAble = true;
        PangleSgltSc.Instance.OnAdClose();
        Host.Run(0.2f);
        Assert.Equal(2, rewards);
    }

    [Fact]
    public void EachWaitOfAllSgltScRunsItsOwnCallbackAfterItsOwnTime()
    {
        World.Fresh();
        Arch.SendCommand(new LoadingCloudDataCommand(NetStatus.Offline, () => { }));
        (TheGameUtils.PBS, TheGameUtils.PBM) = (Arch.GetSystem<IPlayerBaseSystem>(), Arch.GetModel<IPlayerBaseModel>());
        var ran = new List<string>();
        // The two one-frame waits run in the order they were queued.
        AllSgltSc.Instance.WaitOneFrame(() => ran.Add("frame 1"));
        AllSgltSc.Instance.WaitOneFrame(() => ran.Add("frame 2"));
        AllSgltSc.Instance.WaitSecFun(() => ran.Add("first"), 1);
        Host.Run(0.5f);
        // Each wait ends 1 s after its own start: the first at 1.0 s, the second at 1.5 s. After
        // 1.1 s only the first has run; after 1.6 s both have.
        AllSgltSc.Instance.WaitSecFun(() => ran.Add("second"), 1);
        Host.Run(0.6f);
        Assert.Equal(new[] { "frame 1", "frame 2", "first" }, ran);
        Host.Run(0.5f);
        Assert.Equal(new[] { "frame 1", "frame 2", "first", "second" }, ran);
    }

    [Fact]
    public void ExamplesOpenTheirPanelAndPlayTheirSounds()
    {
        World.Fresh();
        new GameObject("Example").AddComponent<UIKitExample_LoadFromResoruces>();
        new GameObject("AudioTest").AddComponent<AudioTest>();
        Host.Frame();
        Assert.NotNull(GameObject.Find("UIKitRoot/Common/UISomePanelFromResources").GetComponent<QFramework.Example.UISomePanelFromResources>());
        string sound = "play once TestSound, volume 1", music = "play BackGroundMusic (loop), volume 1"; // names ignore case
        Assert.Equal(new[] { sound, music, "stop BackGroundMusic", sound, music },
            World.Log.Where(l => l.StartsWith("[Audio] AudioManager: ")).Select(l => l.Substring(22)));
    }
}
