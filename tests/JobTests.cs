// Issue 8 through the game's own code: job income and level-up, the job page, job events, offline pay, the chain
// task, stamina, the idle reward and the tutorial. Each test logs a guest in against the server stand-in on a save
// that starts from the given keys (tables: job 10001000 pays 86400 a day, 3 s ticks, Work_Rate 3).
using System.Reflection;
using FindingLoveGame;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JobTests : IDisposable
{
    /// <summary>
    /// Paths under UIRoot/workstation, which Find prepends; Job and Book are built on L, so moving
    /// the lobby's safe area means changing L alone.
    /// </summary>
    const string L = "LobbyWindow/SafeArea/", Job = L + "JobLobbyBtn/", Book = L + "Book";
    readonly ServerProcess server = new ServerProcess();
    public void Dispose() => server.Dispose();

    /// <summary>
    /// Seconds since the Unix epoch, the unit the save's LastTime holds as a string.
    /// </summary>
    static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    /// <summary>
    /// A save fragment that dates the last session the given seconds back: Ago(3600) writes a
    /// LastTime one hour before Now, so start-up sees an hour away.
    /// </summary>
    static string Ago(long seconds) => $"\"LastTime\": \"{Now - seconds}\"";

    /// <summary>
    /// Writes the save from key fragments, with guide passed on to World.Save, then starts the app
    /// on it; callers join several fragments with ", ".
    /// </summary>
    static void Lobby(string save, bool guide = false)
    {
        World.Save(save, guide);
        Start();
    }

    /// <summary>A new start of the app on the data folder as it is.</summary>
    static void Start()
    {
        // A fixed seed makes Unity's random draws repeat from run to run, so tests that wait on
        // random outcomes see the same sequence.
        UnityEngine.Random.InitState(8);
        World.Restart();
        Host.Run(0.2f);                                                       // what start-up puts off a frame
    }

    /// <summary>
    /// Reads a model from the game's architecture root on each call, so Work and the other
    /// properties always reflect the current state.
    /// </summary>
    static T Model<T>() where T : class, IModel => FindingLoveGame.FindingLoveGame.Interface.GetModel<T>();
    static IWorkModel Work => Model<IWorkModel>();
    static int Money => TheGameUtils.PBM.Money.Value;
    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object; Click waits on that, and Text
    /// fails with a null reference.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find("UIRoot/workstation/" + path);
    static string Text(string path) => Find(path).GetComponent<Text>().text;
    static void Click(string path)
    {
        // Waits for the object first, since windows open a frame or more after the click that asks
        // for them; the assert names the path if the click hits nothing, and the extra frame lets
        // the handler's effects show.
        World.Until(() => Find(path) != null);
        Assert.True(EventSystem.Click(Find(path)), path);
        Host.Frame();
    }
    /// <summary>
    /// Just over one 3 s work tick, so each call lets one tick pass with margin for frame timing.
    /// </summary>
    static void Tick() => Host.Run(3.1f);
    /// <summary>
    /// Event bubbles under the book; a bubble can be there but hidden, so tests count those whose
    /// IsHiding is false.
    /// </summary>
    static List<JobEvtBtnSc> Bubbles => Find(Book).GetComponentsInChildren<JobEvtBtnSc>().ToList();

    [Fact]
    public void IncomePaysTheSalaryShareWithBuffsEveryTickAndLevelsUpAtTheExperienceBoundary()
    {
        // Experience 18 is two short of level 2's 20, so the second tick levels up; the 1001 buff
        // of 86400 doubles the pay.
        Lobby("\"JobExpDic\": {\"10001000\": 18}, \"Buffs\": {\"1001\": 86400}, \"Money\": 0, " + Ago(0));
        World.Until(() => Money > 0);                                         // the first tick, 1 s in
        Assert.Equal(6, Money);                                               // (86400 + 86400 buff) / 86400 * 3
        // The lobby shows each tick's gain: 6 coins and 1 experience, which takes it to 19.
        Assert.Equal("金币+6\n工作经验+1", Text(Job + "AniTxt"));
        Assert.Equal("Lv.1", Text(Job + "LvlTxt"));
        Tick();                                                               // 20 = level 2's Job_Req_Exp
        // Levelling up moves to the next job id, carries the experience over and drops the old
        // id's entry.
        Assert.Equal(10001001, Work.NowWorkID.Value);
        Assert.Equal(20, Work.JobExpDic["10001001"]);
        Assert.False(Work.JobExpDic.ContainsKey("10001000"));
        Assert.Equal("Lv.2", Text(Job + "LvlTxt"));
        // The salary label shows the level-2 salary without the buff.
        Assert.Equal("172800/小时", Text(Job + "SalaryTxt"));
        Tick();
        // Per tick: 6 before the level-up, 6 on the tick that levels up, then (172800 + 86400) /
        // 86400 * 3 = 9 at level 2.
        Assert.Equal(6 + 6 + 9, Money);
        Assert.Equal(20, Work.JobExpDic["10001001"]);                         // the top level keeps its requirement
    }

    [Fact]
    public void TheJobPageUnlocksATypeWhenItsNeedsAreMetAndConfirmingSwitchesTheJob()
    {
        // Eq 1 meets the second type's need, so opening the page unlocks it and announces it in
        // the notice layer.
        Lobby("\"Eq\": 1");
        Click(L + "JobLobbyBtn");
        // The page fills its cells after it opens; the extra frame lets the unlock notice appear.
        World.Until(() => JobPageSc.Ins?.CurCellSc != null);
        Host.Frame();
        Assert.Contains(GameObject.Find("UIRoot/noticestation").GetComponentsInChildren<Text>(), t => t.text == "街头艺人职业已解锁");
        var cells = Find("JobPage").GetComponentsInChildren<JobCellSc>();
        Assert.Equal(new[] { "自由职业", "街头艺人" }, cells.Select(c => c.transform.Find("JobName").GetComponent<Text>().text));
        Assert.Empty(Find("JobPage").GetComponentsInChildren<JobUnlockCellSc>());
        // Selecting a cell scales its chooseImg marker to full size; confirming then switches the
        // job to that type's first id.
        EventSystem.Click(cells[1].gameObject);
        Assert.Equal(Vector3.one, cells[1].transform.Find("chooseImg").localScale);
        Click("JobPage/SafeArea/ConfirmBtn");
        Assert.Equal(10002000, Work.NowWorkID.Value);
        Assert.Equal("街头艺人", Text(Job + "NameTxt"));
        // The lobby job button gains an s2(Clone) child for the new type.
        Assert.NotNull(Find(Job + "s2(Clone)"));
    }

    [Fact]
    public void ALockedTypeShowsItsNeeds()
    {
        // An empty save: only the starting job, and the locked cell shows Eq progress as 0 of 1.
        Lobby("");
        Click(L + "JobLobbyBtn");
        // The locked cell's texts are filled after it is spawned, so the test waits for its name
        // before reading the Eq count.
        World.Until(() => Text("JobPage/SafeArea/Content/JobUnlockCell(Clone)/JobName") != "");
        Assert.Equal("0/1", Text("JobPage/SafeArea/Content/JobUnlockCell(Clone)/EQ/EQText"));
        Assert.Single(Work.JobExpDic);
    }

    [Fact]
    public void AnEventBubbleOpensItsWindowAndClaimingPaysItAndTheBubbleGoes()
    {
        // LastTime is now, so no offline window covers the lobby; ticks run for up to about 124 s
        // until one bubble shows.
        Lobby(Ago(0));
        for (int i = 0; i < 40 && Bubbles.All(b => b.IsHiding); i++) Tick();
        var bubble = Bubbles.Single(b => !b.IsHiding);
        var evt = bubble.ecs;
        // Showing a bubble counts against the daily event count.
        Assert.Equal(1, Work.DailyJobEvtTimes.Value);
        EventSystem.Click(bubble.gameObject);
        World.Until(() => Find("JobEvtWin") != null);
        Assert.Equal(evt.Event_Name, Text("JobEvtWin/Panel/Title"));
        var money = Money;
        var bag = FindingLoveGame.FindingLoveGame.Interface.GetSystem<IBagSystem>();
        var goods = bag.GetGoodsCount(evt.RewardId);
        // Events with AD_Support 2 pay through the ad button at double the reward; the others pay
        // the reward itself through the plain button.
        Click(evt.AD_Support == 2 ? "JobEvtWin/Panel/WatchAdBtn" : "JobEvtWin/Panel/RewardBtn");
        var paid = evt.RewardNum * (evt.AD_Support == 2 ? 2 : 1);
        // The test treats RewardId 10000 as coins paid into Money; any other id lands in the bag.
        if (evt.RewardId == 10000) Assert.Equal(money + paid, Money);
        else Assert.Equal(goods + paid, bag.GetGoodsCount(evt.RewardId));
        // Claiming removes the event from the shown list, hides its bubble and closes the window.
        Assert.Empty(Work.JobEvtShowed);
        Assert.True(bubble.IsHiding);
        Assert.Null(Find("JobEvtWin"));
    }

    [Theory]
    [InlineData("\"DailyJobEvtTimes\": 10", 0)]                               // Daily_Event_Limit reached today
    [InlineData("\"JobEvtShowed\": [101, 102, 104]", 3)]                     // Max_Event_Limit bubbles shown
    [InlineData("\"Level\": 0", 0)]                                          // below Event_Open_Level
    public void EventsStopAtTheDailyOpenAndShownLimits(string save, int shown)
    {
        // Each case's key is joined to a LastTime of now; the first and third cases show nothing,
        // and the second restores its three saved bubbles at start.
        Lobby(save + ", " + Ago(0));
        Assert.Equal(shown, Bubbles.Count(b => !b.IsHiding));
        // About 93 s of ticks; the count must neither grow nor shrink, on screen or in the model's
        // list.
        for (int i = 0; i < 30; i++) Tick();
        Assert.Equal(shown, Bubbles.Count(b => !b.IsHiding));
        Assert.Equal(shown, Work.JobEvtShowed.Count);
    }

    [Theory]
    [InlineData(3600, 3600)]
    [InlineData(100000, 28800)]                                               // capped at 8 hours
    [InlineData(500, 0)]                                                      // not above the 600 s minimum
    public void OfflinePayIsTheSalaryForTheTimeAwayAboveTheMinimumUpToTheCap(long away, int pay)
    {
        // The job pays 1 coin a second, so 3600 s away pays 3600.
        Lobby("\"Money\": 0, " + Ago(away));
        if (pay == 0)
        {
            Assert.Null(Find("OffLineWin"));
            return;
        }
        World.Until(() => Find("OffLineWin") != null);
        var shown = int.Parse(Text("OffLineWin/Panel/RewardTxt"));
        // Real seconds pass between writing LastTime and the game reading it, so up to 10 more
        // than the exact pay is allowed.
        Assert.InRange(shown, pay, pay + 10);
        Assert.Equal("离线最多可领取8小时", Text("OffLineWin/Panel/TipTxt"));
        var before = Money;
        Click("OffLineWin/Panel/RewardBtn");
        // Claiming adds exactly the shown amount, with no multiplier.
        Assert.Equal(before + shown, Money);
    }

    [Fact]
    public void TheChainTaskCountsUpgradesAndItsRewardMovesToTheNextTask()
    {
        // Task 1 is the one in progress, at 0 of its 2 desk upgrades.
        Lobby("\"Money\": 1000, \"NormalTskDic\": {\"1\": 0}, " + Ago(0));
        const string cell = "LobbyWindow/Bottom/NormalFurniture/Viewport/Content/NormalFurnitureCell(Clone)/UnLock";
        Click(cell);
        Assert.Equal("升级书桌2次1/2", Text(L + "Top/Task/Text"));
        Click(cell);
        Assert.Equal("升级书桌2次2/2", Text(L + "Top/Task/Text"));
        // Reaching the goal adds a red point to the task bar.
        Assert.NotNull(Find(L + "Top/Task/RedPoint(Clone)"));
        Click(L + "Top/Task");
        Assert.Equal("2/2", Text("NormalTaskWin/Panel/progessTxt"));
        var gold = int.Parse(Text("NormalTaskWin/Panel/RewardList/RewardItem/Num"));
        // With no 1001 buff this is 0 and the reward is (1 + 0) * 300 = 300; a buff of 86400 would
        // make it 600.
        var buff = Model<IBuffModel>().GetBuffAddition(1001);
        Assert.Equal((int)((1 + buff / 86400f) * 300), gold);                // salary and buff a second, GoldFactor 300
        var before = Money;
        Click("NormalTaskWin/Panel/RewardBtn");
        Assert.Equal(before + gold, Money);
        // The next task starts at 0 right after the claim, so the reward's own coins do not count
        // towards it.
        Assert.Equal("赚取300金币0/300", Text(L + "Top/Task/Text"));
        Assert.Null(Find(L + "Top/Task/RedPoint(Clone)"));
        // One tick of pay now counts towards the new task.
        Tick();
        Assert.StartsWith("赚取300金币", Text(L + "Top/Task/Text"));
        Assert.Equal(Money - before - gold, Model<ITaskModel>().NormalTskDic["2"]);   // only coins earned since
    }

    [Theory]
    [InlineData(5, "\"Level\": 3", "场景等级达到3级3/3")]
    [InlineData(7, "\"SmallFurnitureList\": [40001]", "拥有1件小家具1/1")]
    [InlineData(8, "\"NpcDict\": {\"1\": 1}", "解锁1位角色1/1")]
    [InlineData(3, "", "通过1个关卡1/1")]
    [InlineData(4, "", "收集2颗爱心2/2")]
    public void TaskProgressFollowsItsType(int task, string save, string text)
    {
        // Doubled braces in the interpolated string yield a single task at 0, such as {"5": 0};
        // the extra key, if there is one, supplies what that task type counts.
        Lobby($"\"NormalTskDic\": {{\"{task}\": 0}}" + (save == "" ? "" : ", " + save));
        if (task == 3) Model<IStoryModel>().RandomPass.Value = 1;             // what a passed level sets
        if (task == 4) Model<IStoryModel>().CollectHeart.Value = 2;           // two hearts collected
        // The label is the task text followed by progress over goal, read straight after start-up
        // or the model change.
        Assert.Equal(text, Text(L + "Top/Task/Text"));
    }

    [Fact]
    public void StaminaRegeneratesOverTheTimeAwayAndPausedUpToTheMax()
    {
        Lobby("\"Strength\": 5, \"StrenCountTime\": 100, " + Ago(250));        // 350 s at 300 s a point
        var st = StrengthGOSc.Instance;
        // 350 s at 300 s a point gives 1 point, with 50 s carried towards the next.
        Assert.Equal(6, st.CurrStrenNum);
        // 50, plus the few seconds that start-up takes.
        Assert.InRange(st.StrenCountTime, 50, 55);
        // The label is the count, a line break, then the time to the next point as 0m:ss; at 50 s
        // counted, 250 s remain and it shows 04:10.
        Assert.Equal($"6\n 0{(300 - st.StrenCountTime) / 60}:{(300 - st.StrenCountTime) % 60:d2}", Text(L + "Top/Strength/TimeTxt"));
        // Pausing records the pause time, which is then set 600 s back by reflection since the
        // field is private; on resume 600 s away gives 2 more points.
        Host.SendApplicationPause(true);
        typeof(StrengthGOSc).GetField("lastPauseTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(st, (int)Now - 600);
        Host.SendApplicationPause(false);
        Assert.Equal(8, st.CurrStrenNum);
        // Spending more than is held fails and leaves the count as it was; spending all 8 succeeds
        // and leaves 0.
        Assert.False(st.changeStrenNum(-9));
        Assert.True(st.changeStrenNum(-8));
        Click(L + "Top/Strength");                                            // the ad offer
        Click("WatchAdWindow/Panel/WatchAdBtn");
        Assert.Equal(6, st.CurrStrenNum);                                     // 3, doubled under the daily limit
        Assert.Equal(1, TheGameUtils.PBM.DailyBuyStrenTimes.Value);
        // Adding 9 to 6 is accepted but stops at the maximum of 10, where the label shows no
        // countdown.
        Assert.True(st.changeStrenNum(9));
        Assert.Equal(10, st.CurrStrenNum);
        Assert.Equal("10\n ", Text(L + "Top/Strength/TimeTxt"));
    }

    [Fact]
    public void AResumeWithNoPauseBeforeItAddsNoStamina()
    {
        Lobby("\"Strength\": 5, \"StrenCountTime\": 100, " + Ago(0));
        Host.SendApplicationPause(false);                                     // as the engine sends at start-up
        Assert.Equal(5, StrengthGOSc.Instance.CurrStrenNum);
    }

    [Fact]
    public void IdleRewardPaysFourHoursAndANewDayRestoresTheCount()
    {
        // One idle reward is left, which the window's tip shows.
        Lobby("\"HangNumber\": 1, " + Ago(0));
        var before = Money;
        Click(L + "HangBtn");
        Assert.Equal("1", Text("HangWindow/Panel/TextTips/Text"));
        Click("HangWindow/Panel/WatchAdBtn");
        Assert.Equal(before + 14400, Money);                                  // 1 a second, 4 hours
        Assert.Equal(0, TheGameUtils.PBM.HangNumber.Value);
        // A relaunch on a save last closed two days ago refills the count from 0 to 2.
        Lobby("\"HangNumber\": 0, " + Ago(2 * 86400));
        Assert.Equal(2, TheGameUtils.PBM.HangNumber.Value);
    }

    [Fact]
    public void TheTutorialRunsItsStepsOnceAndEndsForGood()
    {
        // The guide is on and the save is empty, so the tutorial starts from its first line.
        Lobby("", guide: true);
        const string guide = "UIRoot/noticestation/GuideLayer(Clone)", answer = "ChatWindow/SafeArea/BottomPanel/Bottom/OneBtn";
        // Reads the guide character's current line anew on each call.
        string Said() => GameObject.Find(guide + "/GuidePre_1/xinshouzhiyin_boy/TxtImg/GuideTxt").GetComponent<Text>().text;
        // Three seconds let the line finish typing before it is read.
        Host.Run(3);
        Assert.Equal("欢迎来到你的小窝！", Said());                             // typed out, the first line done
        // Each pair is the button the step waits for and the GuideId it moves to, from 2 through
        // 8; each press comes after 3 s so the step's line is typed and its target is live.
        foreach (var (click, next) in new[] { ("LobbyWindow/Bottom/RightBox/QuickGameBtn", 2), (answer, 3), ("PassWindow/NextBtn", 4),
                     (answer, 5), ("PassWindow/NextBtn", 6), (answer, 7), ("PassWindow/HomeBtn", 8) })
        {
            Host.Run(3);
            Click(click);
            Assert.Equal(next, TheGameUtils.PBM.GuideId.Value);
        }
        Host.Run(12);                                                         // the intro's ten clips
        Assert.Equal(9, TheGameUtils.PBM.GuideId.Value);
        Host.Run(3);
        // Upgrading a furniture piece follows the intro; after it the guide points at the task
        // bar.
        Click("LobbyWindow/Bottom/NormalFurniture/Viewport/Content/NormalFurnitureCell(Clone)/UnLock");
        Host.Run(3);
        Assert.Equal("这里是任务。", Said());
        Click(L + "Top/Task");                                                // not forced: any window ends it
        Click("NormalTaskWin/Panel/BackBtn");
        Host.Run(3);
        Click(L + "JobLobbyBtn");
        // With GuideId at -1 and the closeGuide flag set, the guide is over on this data folder.
        Assert.Equal(-1, TheGameUtils.PBM.GuideId.Value);
        Assert.Equal(1, PlayerPrefs.GetInt("closeGuide"));
        // A restart on the same data: after 3 s the notice layer is still empty, so no guide layer
        // came back.
        Start();
        Host.Run(3);
        Assert.Equal(0, GameObject.Find("UIRoot/noticestation").transform.childCount);
    }

    [Fact]
    public void ANonForcedStepEndsOnceWhenItsButtonOpensAWindow()
    {
        Lobby("\"GuideId\": 11", guide: true);
        for (int i = 0; i < 3; i++)                                           // each line typed, then a tap for the next
        {
            Host.Run(3);
            EventSystem.Click(GameObject.Find("UIRoot/noticestation/GuideLayer(Clone)"));
        }
        Click(L + "JobLobbyBtn");
        // One more second, so that a second end, if there were one, would reach the log.
        Host.Run(1);
        Assert.Equal(-1, TheGameUtils.PBM.GuideId.Value);
        Assert.Single(World.Log, line => line.Contains("引导结束"));          // ended, and saved, once
    }

    [Fact]
    public void TheIntroLeavesTheGuideLayerWhenItEndsByItself()
    {
        // Starting at step 8 puts the intro prefab straight into the guide layer.
        Lobby("\"GuideId\": 8", guide: true);
        const string intro = "UIRoot/noticestation/GuideLayer(Clone)/GuidePre_8(Clone)";
        Assert.NotNull(GameObject.Find(intro));
        Host.Run(12);                                                         // its ten clips, no tap
        Assert.Equal(9, TheGameUtils.PBM.GuideId.Value);
        // After its clips the intro moves the guide to step 9 and removes itself.
        Assert.Null(GameObject.Find(intro));
    }
}
