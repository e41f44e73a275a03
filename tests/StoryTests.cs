// The story jobs from the lobby, through the game's own windows and scripts: chapters, levels, the chat with its
// pass and fail windows, the quick game, NPCs and the chapter star rewards. Each test logs a guest in against the
// server stand-in on a save that starts from the given keys, with the tutorial off.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each test gets a fresh ServerProcess through the field initializer and logs in through
/// World.Lobby with a save built from key fragments. Windows are then driven by path under W. The
/// path-based Click waits for its target to appear, asserts that the click was handled and runs a
/// frame, so steps chain without explicit waits. Level reopens the chapter list each time, and
/// Answer returns once a pass or fail window is up.
/// </summary>
public class StoryTests : IDisposable
{
    const string W = "UIRoot/workstation/", Chat = "ChatWindow/SafeArea/", Answers = Chat + "BottomPanel/Bottom/";
    const string Quick = "LobbyWindow/Bottom/RightBox/QuickGameBtn", ChooseLevel = "LobbyWindow/Bottom/RightBox/ChooseLevelBtn";
    const string Chapters = "ChapterWindow/SafeArea/Scroller", Levels = "LevelWindow/SafeArea/Scroller";
    const string Level2 = "\"Level\": 2, \"Experience\": 30, ", EQ = "LobbyWindow/SafeArea/Top/EQ/EQText";
    readonly ServerProcess server = new ServerProcess();

    public void Dispose() => server.Dispose();

    static void Lobby(string save = "") => World.Lobby(save);

    /// <summary>A chapter's saved progress: the flower values of its first parts, the next part to play.</summary>
    static string Passed(int chapter, params int[] values) =>
        $"\"Chapter\": {{\"{chapter}\": {{\"PassPart\": {{{string.Join(", ", values.Select((v, i) => $"\"{i + 1}\": {v}"))}}}, " +
        $"\"Index\": {values.Length}, \"JumpTo\": {values.Length + 1}}}}}, \"ChapterIndex\": {chapter}";

    static GameObject Find(string path) => GameObject.Find(W + path);
    static bool Shown(string path) => Find(path) != null;
    static string Text(string path) => Find(path).GetComponent<Text>().text;
    static string Text(Transform t, string path) => t.Find(path).GetComponent<Text>().text;
    static bool Has(Transform t, string child) => t.Find(child).gameObject.activeSelf;
    static string Target() => Text(Chat + "StartCrossBand/Band/Bg/Text");

    static void Click(string path)
    {
        // The wait comes first because windows open over several frames, and clicking a path that
        // is not there yet would fail the assertion.
        World.Until(() => Shown(path));
        Assert.True(EventSystem.Click(Find(path)), path);
        Host.Frame();
    }

    /// <summary>
    /// The Transform-based click skips the wait and does not check the click result. It is used on
    /// cells that are already shown.
    /// </summary>
    static void Click(Transform t, string path) { EventSystem.Click(t.Find(path).gameObject); Host.Frame(); }

    /// <summary>The shown children of a node (a scroller's cells, a window's reward cells), top first.</summary>
    static List<Transform> Shown(string path, string under) =>
        Find(path + under).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();

    /// <summary>
    /// Indexes count shown cells only, because inactive children under Container are filtered out.
    /// </summary>
    static Transform Cell(string scroller, int i) => Shown(scroller, "/Container")[i];
    /// <summary>
    /// Only active flower children count, so a level with no flowers gives 0.
    /// </summary>
    static int Flowers(Transform level) => level.Find("Flowers").Cast<Transform>().Count(f => f.gameObject.activeSelf);

    /// <summary>The levels of the (first) normal chapter, opened from the lobby.</summary>
    static Transform Level(int i)
    {
        // This opens the first ChapterWindowItem clone that GameObject.Find reaches and waits for
        // a level cell before indexing.
        Click(ChooseLevel);
        Click(Chapters + "/Container/ChapterWindowItem(Clone)/OpenBtn");
        World.Until(() => Shown(Levels + "/Container/LevelCellView(Clone)"));
        return Cell(Levels, i);
    }

    /// <summary>Plays the chat to its answer buttons and picks one; the outcome window follows.</summary>
    static void Answer(int button)
    {
        // Button 1 picks OneBtn and any other value picks TwoBtn.
        Click(Answers + (button == 1 ? "OneBtn" : "TwoBtn"));
        World.Until(() => Shown("PassWindow") || Shown("FailWindow"));
    }

    [Fact]
    public void ChapterListLocksByLevelAndNpcStoriesAndCountsStars()
    {
        // Passed(2, 1, 4, 6) saves parts 1 to 3 of chapter 2 with values 1, 4 and 6, Index 3,
        // JumpTo 4 and ChapterIndex 2. UnlockFbIds opens NPC story 12.
        Lobby(Passed(2, 1, 4, 6) + ", \"UnlockFbIds\": [12]");
        Click(ChooseLevel);
        var normal = Cell(Chapters, 0);
        Assert.Equal("咖啡馆的约会", Text(normal, "title/Text"));
        Assert.Equal("6/9", Text(normal, "effortBg/effort"));                          // 1 + 2 + 3 stars of 3 parts
        Assert.True(Has(normal, "lockBox"));                                             // needs house level 2

        Click("ChapterWindow/SafeArea/Tabs/SpecialToggle");
        Host.Frame();
        // On the special tab only the second cell, story 12, has its lock box hidden.
        Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(i => Has(Cell(Chapters, i), "lockBox")));
        Click(Cell(Chapters, 1), "OpenBtn");                                             // NPC story 12, unlocked
        World.Until(() => Shown(Levels + "/Container/LevelCellView(Clone)"));
        Assert.Equal("苏晴的画展", Text("LevelWindow/SafeArea/Top/Title"));
        Assert.Equal("12-1", Text(Cell(Levels, 0), "LevelIndex"));
    }

    [Fact]
    public void LevelsLockAfterProgressShowFlowersAndSpendStamina()
    {
        var justNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();                        // no time to recover stamina
        // One stamina point and a LastTime of now allow exactly one start.
        Lobby(Level2 + $"\"Strength\": 1, \"LastTime\": \"{justNow}\", " + Passed(2, 3));
        Level(0);
        var levels = Enumerable.Range(0, 3).Select(i => Cell(Levels, i)).ToList();
        // A saved value of 3 shows as 2 flowers. JumpTo 2 leaves levels 0 and 1 open and locks
        // level 2.
        Assert.Equal(new[] { 2, 0, 0 }, levels.Select(Flowers));
        Assert.Equal(new[] { false, false, true }, levels.Select(l => Has(l, "LockBox")));

        Click(Cell(Levels, 1), "StartGameBtn");                                          // the last stamina point
        World.Until(() => Shown(Chat + "Top/GirlName"));
        Assert.Equal("目标：约到下一次见面", Target());
        Click(Chat + "Top/BackBtn");
        Click(Cell(Levels, 1), "StartGameBtn");                                          // none left: the ad offer
        World.Until(() => Shown("WatchAdWindow"));
        // The ad window opens in place of the chat, so no stamina is spent.
        Assert.False(Shown("ChatWindow"));
    }

    [Fact]
    public void ChatPlaysLinesAndAWinOpensThePassWindowWithRewards()
    {
        // On an empty save the quick game starts chapter 1. Choosing OneBtn shows the EQ banner,
        // then a pass window with three reward cells, and the lobby EQ reads 1.
        Lobby();
        Click(Quick);
        World.Until(() => Shown(Chat + "BottomPanel"));                                  // chapter 1's parts open on their answers
        Assert.Equal("是的。以后请多关照！", Text(Answers + "OneBtn/Text"));
        Click(Answers + "OneBtn");
        Assert.Equal("情商+1", GameObject.Find("UIRoot/noticestation/EQIQWindow(Clone)/Text").GetComponent<Text>().text);
        World.Until(() => Shown("PassWindow"));
        Assert.Equal("小雅记住了你", Text(Chat + "SuccessCrossBand/Band/Bg/Text"));
        Assert.Equal(new[] { "+720", "+1", "+1" }, Shown("PassWindow", "/Reward/Cells").Select(c => Text(c, "CountText")));
        Assert.Equal("1", Text(EQ));

        // NextBtn goes straight on to the following part without returning to the lobby.
        Click("PassWindow/NextBtn");
        World.Until(() => Shown(Chat + "BottomPanel"));
        Assert.Equal("目标：帮小雅躲过这场雨", Target());
    }

    [Fact]
    public void ALossOffersRetryAndSkipAndTheQuickGameGoesOnFromThere()
    {
        // Passed(1, 3) makes the quick game start part 2. TwoBtn loses it, and ResetBtn replays
        // the same target.
        Lobby(Passed(1, 3));
        Click(Quick);
        Answer(2);
        Assert.Equal("小雅一个人走进了雨里", Text(Chat + "FailCrossBand/Band/Bg/Text"));
        Click("FailWindow/ResetBtn");
        Assert.Equal("目标：帮小雅躲过这场雨", Target());
        Answer(2);
        // A skip advances the saved progress, so leaving and starting the quick game again resumes
        // at the skipped-to part.
        Click("FailWindow/SkipBtn");
        Assert.Equal("目标：帮小雅解出难题", Target());
        Click(Chat + "Top/BackBtn");
        Click(Quick);
        World.Until(() => Shown(Chat + "StartCrossBand"));
        Assert.Equal("目标：帮小雅解出难题", Target());
    }

    [Fact]
    public void ARetryPlaysThePartAgainInTheChapterPlayedNotTheSavedOne()
    {
        Lobby(Level2 + Passed(2, 3));
        var level = Level(1);
        // The saved chapter index is switched to 1 after the level list opened chapter 2. The
        // retry must still replay chapter 2's part, whose target matches the one in the stamina
        // test.
        FindingLoveGame.FindingLoveGame.Interface.GetModel<FindingLoveGame.IStoryModel>().SetChapterIndex(1);  // saved progress is in chapter 1
        Click(level, "StartGameBtn");
        Answer(2);
        Click("FailWindow/ResetBtn");
        Assert.Equal("目标：约到下一次见面", Target());
    }

    [Fact]
    public void UnlockingAnNpcSpendsItsPiecesAndOpensItsStory()
    {
        // Three pieces of 20001 are enough for NPC 1, which shows Max and its Lock/2 child. NPC 2
        // is still at 0/3.
        Lobby("\"BagDict\": {\"20001\": {\"Count\": 3}}");
        Click("LobbyWindow/SafeArea/Book/NpcBtn");
        const string List = "NpcCollectionWindow/SafeArea/Scroll View/Viewport/Content/";
        Assert.Equal("Max", Text(List + "1/Progress/ProgressText"));
        Assert.True(Shown(List + "1/Lock/2"));                                           // enough pieces
        Click(List + "2/DetailBtn");
        Assert.Equal("0/3", Text("NpcDetailWindow/Panel/Progress/ProgressText"));
        Click("NpcDetailWindow/Panel/BackBtn");

        // The detail click on a ready NPC opens the unlock window and hides the list cell's lock.
        // After confirming, the first special chapter is open and carries a red point.
        Click(List + "1/DetailBtn");
        Assert.Equal("林小雅", Text("NpcUnlockWindow/Panel/NpcNameBg/NpcName"));
        Assert.False(Shown(List + "1/Lock"));
        Click("NpcUnlockWindow/Panel/BtnConfirm");
        Click("NpcCollectionWindow/SafeArea/BackBtn");
        Click(ChooseLevel);
        Click("ChapterWindow/SafeArea/Tabs/SpecialToggle");
        Host.Frame();
        Assert.False(Has(Cell(Chapters, 0), "lockBox"));
        Assert.True(Has(Cell(Chapters, 0), "redPoint"));
    }

    [Fact]
    public void AnNpcUnlockedInTheSaveOpensItsDetailOncePerClick()
    {
        Lobby("\"NpcDict\": {\"1\": 1}");
        Click("LobbyWindow/SafeArea/Book/NpcBtn");
        const string Npc = "NpcCollectionWindow/SafeArea/Scroll View/Viewport/Content/1";
        Assert.False(Shown(Npc + "/Lock"));
        var cell = Find(Npc).GetComponent<Game.Ctrl.Cell.NpcCell>();
        int opened = 0;
        var open = cell.SpawnNpcDetail;
        // The cell's SpawnNpcDetail delegate is wrapped to count calls, so one click must open the
        // detail exactly once.
        cell.SpawnNpcDetail = (info, progress) => { opened++; open(info, progress); };
        Click(Npc + "/DetailBtn");
        Assert.Equal(1, opened);
        Assert.Equal("林小雅", Text("NpcDetailWindow/Panel/NpcNameBg/NpcName"));
    }

    [Fact]
    public void AStarRewardIsClaimedOnceAndItsRedPointsClear()
    {
        // The progress from Passed(2, 3) earns stars, so red points appear on the level button and
        // on the chapter's flower button.
        Lobby(Passed(2, 3));
        World.Until(() => Shown(ChooseLevel + "/RedPoint(Clone)"));
        Click(ChooseLevel);
        const string Flower = Chapters + "/Container/ChapterWindowItem(Clone)/FlowerBtn";
        World.Until(() => Shown(Flower + "/RedPoint(Clone)"));
        Click(Flower);
        const string Task = "MainTaskPage/SafeArea/Scroll View/Viewport/Content/MainTaskCell(Clone)";
        World.Until(() => Shown(Task) && Text(Task + "/DesTxt") == "收集2颗");
        int gold = int.Parse(Text("LobbyWindow/SafeArea/Top/Gold/GoldText"));
        Click(Task + "/RewardBtn");
        // Claiming adds at least the 500 reward. It then shrinks the button to zero scale and
        // shows the finish icon at full scale, after which both red points clear.
        Assert.InRange(int.Parse(Text("LobbyWindow/SafeArea/Top/Gold/GoldText")) - gold, 500, 503);
        Assert.Equal(Vector3.zero, Find(Task + "/RewardBtn").transform.localScale);      // claimed: the button goes
        Assert.Equal(Vector3.one, Find(Task + "/FinshIcon").transform.localScale);
        Click("MainTaskPage/SafeArea/BackButton");
        Assert.False(Shown(Flower + "/RedPoint(Clone)"));
        Click("ChapterWindow/SafeArea/BackBtn");
        Assert.False(Shown(ChooseLevel + "/RedPoint(Clone)"));
    }

    [Fact]
    public void ASkipGivesOneFlowerALaterWinTwoAndARepeatedWinOnlyGold()
    {
        // A skip records 1 flower and no EQ, since nothing was won.
        Lobby(Level2 + Passed(2, 3));
        Click(Quick);
        Answer(2);
        Click("FailWindow/SkipBtn");
        Click(Chat + "Top/BackBtn");
        Assert.Equal(1, Flowers(Level(1)));
        Assert.Equal("0", Text(EQ));

        Click(Level(1), "StartGameBtn");                                                 // won after the skip
        Answer(1);
        Assert.Single(Shown("PassWindow", "/Reward/Cells"));                             // not a first pass: gold only
        Assert.Equal("1", Text(EQ));
        Click("PassWindow/HomeBtn");
        Assert.Equal(2, Flowers(Level(1)));
        // A win after the skip gives 2 flowers, one gold-only reward cell and EQ 1. The chapter
        // total becomes 4/9: 2 for part 1 plus 2 for part 2.
        Assert.Equal("4/9", Text(Chapters + "/Container/ChapterWindowItem(Clone)/effortBg/effort"));

        // Winning level 0 again adds only gold, so EQ stays at 1.
        Click(Level(0), "StartGameBtn");                                                 // the same win again
        Answer(1);
        Assert.Single(Shown("PassWindow", "/Reward/Cells"));
        Assert.Equal("1", Text(EQ));
    }

    [Theory]
    [InlineData(Level2, "目标：让苏晴喜欢这次见面")]                                       // the next chapter is open
    [InlineData("", "目标：帮小雅解出难题")]                                               // it is not: the last part again
    public void SkippingTheLastPartMovesOnToTheNextChapterItsLevelAllows(string level, string next)
    {
        // Passed(1, 3, 3) sets JumpTo 3, so the quick game starts at part 3 of chapter 1, and
        // losing it offers the skip.
        Lobby(level + Passed(1, 3, 3));
        Click(Quick);
        Answer(2);
        Click("FailWindow/SkipBtn");
        World.Until(() => Shown(Chat + "BottomPanel"));
        Assert.Equal(next, Target());
    }

    [Fact]
    public void TheLastPartOfTheLastChapterCannotBeSkipped()
    {
        // On chapter 2 at part 3 the fail window offers only the retry.
        Lobby(Level2 + Passed(2, 3, 3));
        Click(Quick);
        Answer(2);
        Assert.False(Shown("FailWindow/SkipBtn"));
        Assert.True(Shown("FailWindow/ResetBtn"));
    }
}
