// Issue 6: furniture, the 2D room and its street performers, through the lobby's cells and windows, the TwoD and
// Amphitheater objects of the Lobby scene (a guest logged in against the server stand-in, tutorial off); then
// the rules: the discounted price, the last levels, the spawn weights and the performers allowed at once.
using FindingLoveGame;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the Lobby scene through clicks and frame steps, then checks the game's models, the UI
/// texts and the objects under TwoD and Amphitheater. Each lobby test calls Lobby, which starts a
/// ServerProcess that Dispose kills afterwards. The Theatre-based tests skip the server: they reset
/// the world and call the theatre system's Update directly. Helpers read state through the game's
/// architecture interface (money, buff additions) or through GameObject paths built from the W
/// prefix. Click asserts that the event system handled the click, so a missing or unclickable path
/// stops the test at the click rather than at a later assertion.
/// </summary>
public class RoomTests : IDisposable
{
    /// <summary>
    /// Dask ends in a slash so child names can be appended directly. Book has no trailing slash and
    /// is joined with "/", while Detail ends in one and takes names as they are.
    /// </summary>
    const string W = "UIRoot/workstation/", Dask = W + "LobbyWindow/Bottom/NormalFurniture/Viewport/Content/NormalFurnitureCell(Clone)/UnLock/";
    const string Book = W + "SpecialFurnitureCollectionWindow/SafeArea/Scroll View/Viewport/Content", Detail = W + "SpecialFurnitureDetailWindow/Panel/";
    /// <summary>
    /// Lobby sets this field and the Theatre tests leave it null, which is why Dispose uses the
    /// null-conditional call.
    /// </summary>
    ServerProcess server;

    public void Dispose() => server?.Dispose();

    static IArchitecture Game => FindingLoveGame.FindingLoveGame.Interface;
    static int Money => Game.GetModel<IPlayerBaseModel>().Money.Value;
    /// <summary>
    /// The buff id arrives as a string and is parsed here, so a non-numeric id throws before the
    /// model is queried.
    /// </summary>
    static int Buff(string id) => Game.GetModel<IBuffModel>().GetBuffAddition(int.Parse(id));
    static GameObject Find(string path) => GameObject.Find(path);
    static string Text(string path) => Find(path).GetComponent<Text>().text;
    static string Banner => Text("UIRoot/noticestation/BannerTips");
    /// <summary>
    /// TrimEnd lets the slash-ended constants such as Dask be clicked as they are. The path doubles
    /// as the assertion message, so a failed click names its object.
    /// </summary>
    static void Click(string path) => Assert.True(EventSystem.Click(Find(path.TrimEnd('/'))), path);
    /// <summary>
    /// Only direct children whose own activeSelf is true are kept, in hierarchy order. A missing
    /// path throws instead of giving an empty list.
    /// </summary>
    static List<Transform> Shown(string path) => Find(path).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();

    /// <summary>
    /// The server must start before World.Lobby, because its constructor points
    /// NetworkSglt.ServerUrl at the new port. The save argument is a fragment of JSON keys, and an
    /// empty string keeps the defaults.
    /// </summary>
    void Lobby(string save)
    {
        server = new ServerProcess();
        World.Lobby(save);
        Host.Frame();   // the cells and the room start
    }

    [Fact]
    public void NormalFurnitureIsBoughtCarriedInAndUpgradedUntilGoldRunsOut()
    {
        // 350 gold covers the first price (100) and the upgrade (200), which leaves 50. That is
        // below the next price of 300, so the third click must be refused.
        Lobby("\"Money\": 350");
        Assert.Equal("购买书桌", Text(Dask + "BuyName"));
        Assert.Equal("100", Text(Dask + "PriceText"));
        int gold = Money;
        Click(Dask);
        Assert.Equal(gold - 100, Money);
        Assert.Equal("简易书桌", Text(Dask + "GoodsName"));
        Assert.Equal("200", Text(Dask + "PriceText"));
        Host.Frame();
        // One frame after the purchase the Move1 object is out and UICamera is gone. The test then
        // waits for UICamera to return and FurnitureUpdate to vanish, so the next click lands
        // after the animation.
        Assert.NotNull(Find("Amphitheater/Move1"));
        Assert.Null(Find("UICamera"));
        World.Until(() => Find("TwoD/suite/Dask/301") != null);
        World.Until(() => Find("UICamera") != null && Find("Amphitheater/FurnitureUpdate") == null);

        gold = Money;
        Click(Dask);
        Assert.Equal(gold - 200, Money);
        // The level reached by the second purchase grants 10 experience and sets buff 1001 to
        // 43200.
        Assert.Equal(10, Game.GetModel<IPlayerBaseModel>().Experience.Value);
        Assert.Equal(43200, Buff("1001"));
        Assert.Equal("2级", Text(Dask + "ProgressBg/Text"));
        Assert.Equal("300", Text(Dask + "PriceText"));
        Assert.NotNull(Find("TwoD/suite/Dask/Effect_ShenJi"));
        // The Effect_ShenJi upgrade effect must be removed within 1.5 seconds.
        Host.Run(1.5f);
        Assert.Null(Find("TwoD/suite/Dask/Effect_ShenJi"));
        // With 50 gold left against a price of 300, the cell shows its BottomGrey child.
        Assert.NotNull(Find(Dask + "Bg/Bottom/BottomGrey"));
        gold = Money;
        Click(Dask);
        Assert.Equal(gold, Money);
        Assert.Equal("金币不足，无法购买", Banner);
    }

    [Fact]
    public void SpecialFurnitureIsCompoundedFromItsPiecesThenUpgradedToMax()
    {
        // The save holds 4 of piece 30001 and 1 of 30002, so the cells read held/needed as 4/2 and
        // 1/3. The Mask child named 2 or 1 marks whether there are enough pieces.
        Lobby("\"Level\": 2, \"BagDict\": {\"30001\": {\"Count\": 4}, \"30002\": {\"Count\": 1}}");
        Click(W + "LobbyWindow/SafeArea/Book/SpecialFurnitureBtn");
        Host.Run(1);
        var cells = Shown(Book);
        Assert.Equal(new[] { "4/2", "1/3" }, cells.Select(c => c.Find("Progress/ProgressText").GetComponent<Text>().text));
        Assert.True(cells[0].Find("Mask/2").gameObject.activeSelf);
        Assert.True(cells[1].Find("Mask/1").gameObject.activeSelf);

        // Compounding takes 2 of the 4 pieces and sets buff 2000 to 500. That drops the normal
        // cell's price from 100 to 95, which fits additions counted per 10000: 100 x (1 - 0.05).
        Click(Book + "/SpecialFurnitureCell(Clone)/ClickBtn");
        Assert.Equal("普通冰箱", Text(W + "SpecialFurnitureUnlockWindow/Panel/NpcNameBg/NpcName"));
        Assert.Equal(2, Game.GetSystem<IBagSystem>().GetGoodsCount(30001));
        Assert.Equal(500, Buff("2000"));
        Assert.Equal("95", Text(Dask + "PriceText"));
        World.Until(() => Find("TwoD/suite/Fridge/1101") != null);
        Click(W + "SpecialFurnitureUnlockWindow/Panel/BtnConfirm");

        // Reopening the now-unlocked cell leads to the detail window, which shows the 2 remaining
        // pieces against 2 needed and no Confirm button.
        Click(Book + "/SpecialFurnitureCell(Clone)/ClickBtn");
        Host.Run(0.5f);
        Assert.Equal("2/2", Text(Detail + "Progress/ProgressText"));
        Assert.Null(Find(Detail + "Confirm"));
        // The upgrade spends the last 2 pieces, raises buff 2000 to 1000 and replaces object 1101
        // with 1102 in the room. At the top level the button reads Max and cannot be clicked.
        Click(Detail + "UpBtn");
        Host.Run(0.5f);
        Assert.Equal("豪华冰箱", Text(Detail + "NpcNameBg/NpcName"));
        Assert.Equal("1级", Text(Detail + "NpcNameBg/GradeText"));
        Assert.Equal("Max", Text(Detail + "UpBtn/Text"));
        Assert.False(Find(Detail + "UpBtn").GetComponent<Button>().interactable);
        Assert.Equal(0, Game.GetSystem<IBagSystem>().GetGoodsCount(30001));
        Assert.Equal(1000, Buff("2000"));
        World.Until(() => Find("TwoD/suite/Fridge/1102") != null && Find("TwoD/suite/Fridge/1101") == null);

        Click(Detail + "BackBtn");
        Host.Frame();
        // cells[1] was captured before the window changed, so it is clicked through EventSystem
        // directly without checking the result. Being still locked, it shows only Confirm.
        EventSystem.Click(cells[1].Find("ClickBtn").gameObject);
        Host.Run(0.5f);
        Assert.NotNull(Find(Detail + "Confirm"));
        Assert.Null(Find(Detail + "UpBtn"));
        Assert.Null(Find(Detail + "CompoundBtn"));
    }

    [Fact]
    public void TheDetailCountsThePiecesHeldEvenNoneAndTheUpgradeItemOnceUnlocked()
    {
        Lobby("\"Level\": 2, \"BagDict\": {\"30001\": {\"Count\": 4}}, \"SpecialFurnitureDict\": {\"Fridge\": {\"Id\": 1101, \"UnClock\": 1}, \"Computer\": {\"Id\": 1201, \"UnClock\": 0}}");
        MonoSingleton<Hall.LoadingGameConf>.Instance.SpecialSuiteDictById[1101].UpLevelItem = 30002;   // upgraded with other pieces
        Click(W + "LobbyWindow/SafeArea/Book/SpecialFurnitureBtn");
        Host.Run(1);
        var cells = Shown(Book);
        Click(Book + "/SpecialFurnitureCell(Clone)/ClickBtn");
        Host.Run(0.5f);
        // The save holds 4 of 30001 but none of 30002. The 0/2 therefore shows that an unlocked
        // furniture counts its UpLevelItem rather than the pieces it was built from.
        Assert.Equal("0/2", Text(Detail + "Progress/ProgressText"));
        Click(Detail + "BackBtn");
        Host.Frame();
        EventSystem.Click(cells[1].Find("ClickBtn").gameObject);
        Host.Run(0.5f);
        // The Computer has UnClock 0, so its detail counts its own pieces, and the save holds none
        // of them.
        Assert.Equal("0/3", Text(Detail + "Progress/ProgressText"));
    }

    [Fact]
    public void SmallFurnitureBookListsTheOwnedOnesAndShowsTheirBuff()
    {
        // Only 40001 is listed under RedDict key 3, so only the first owned cell carries a red
        // point. Clicking the cell clears it and opens the detail window.
        Lobby("\"Level\": 2, \"Buffs\": {\"3001\": 1000, \"3003\": 1000}, \"SmallFurnitureList\": [40001, 40003], \"RedDict\": {\"3\": [40001]}");
        Click(W + "LobbyWindow/SafeArea/Book/SmallFurnitureBtn");
        Host.Frame();
        var cells = Shown(W + "SmallFurnitureCollectionWindow/Panel/Scroll View/Viewport/Content");
        Assert.Equal(new[] { "xwj_taideng", "xwj_baozhen" }, cells.Select(c => c.Find("IconImage").GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { true, false }, cells.Select(c => c.Find("RedPoint").gameObject.activeSelf));
        EventSystem.Click(cells[0].gameObject);
        Host.Frame();
        Assert.False(cells[0].Find("RedPoint").gameObject.activeSelf);
        const string panel = W + "SmallFurnitureDetailWindow/Panel/";
        Assert.Equal("台灯", Text(panel + "NpcNameBg/NpcName"));
        // Buff 3001 at 1000 reads as -10%, matching the per-10000 scale used by the price test.
        Assert.Equal("书桌价格-10%", Text(panel + "BuffBg/BuffText"));
        Assert.Equal("xwj_taideng", Find(panel + "ContentBg/GoodsImage").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void RoomShowsTheBoughtFurnitureAndALevelUpChangesTheSkin()
    {
        // Dask has Status 2 and is drawn, with a Buff child, in a save that sets buff 3002. The
        // unlocked Fridge is drawn without one. Bed at Status 1 and Computer at UnClock 0 are not
        // drawn at all.
        Lobby("\"Level\": 2, \"Experience\": 55, \"Buffs\": {\"3002\": 1000}, " +
              "\"NormalFurnitureDict\": {\"Dask\": {\"Id\": 302, \"Level\": 1, \"Status\": 2, \"TotalLv\": 5}, \"Bed\": {\"Id\": 601, \"Status\": 1}}, " +
              "\"SpecialFurnitureDict\": {\"Fridge\": {\"Id\": 1101, \"UnClock\": 1}, \"Computer\": {\"Id\": 1201, \"UnClock\": 0}}");
        var bg = Find("TwoD/bg").GetComponent<SpriteRenderer>();
        Assert.Equal("bg_gdf", bg.sprite.name);
        Assert.Equal(new[] { "302" }, Shown("TwoD/suite/Dask").Select(t => t.name));
        Assert.NotNull(Find("TwoD/suite/Dask/302/Buff"));
        Assert.NotNull(Find("TwoD/suite/Fridge/1101"));
        Assert.Null(Find("TwoD/suite/Fridge/1101/Buff"));
        Assert.Empty(Shown("TwoD/suite/Bed"));
        Assert.Empty(Shown("TwoD/suite/Computer"));

        // Adding 10 experience to the saved 55 levels the house up. The background swaps to
        // bg_gdf2, the TwoD animator sets both UpBefore and Up, and the SHINE_ON keyword is off
        // again after 2.6 seconds.
        Game.GetSystem<IPlayerBaseSystem>().AddExperience(10);
        Host.Frame();
        Assert.Equal("bg_gdf2", bg.sprite.name);
        Assert.True(bg.material.IsKeywordEnabled("SHINE_ON"));
        var animator = Find("TwoD").GetComponent<Animator>();
        Assert.True(animator.GetBool("UpBefore") && animator.GetBool("Up"));
        Host.Run(2.6f);
        Assert.False(bg.material.IsKeywordEnabled("SHINE_ON"));
    }

    [Fact]
    public void ATappedPerformerPaysAndLeavesAndTheChatBubbleWalksOff()
    {
        Lobby("");
        var theatre = Game.GetSystem<ISmallAmphitheaterSystem>();
        // Forcing performer 2 with a 2-second trigger time, then sleeping 2.1 seconds of real time
        // before a frame, lets the system spawn it on that frame.
        theatre.SetForceThing(2);
        theatre.SetTriggerTime(2);
        Thread.Sleep(2100);
        Host.Frame();
        Assert.NotNull(Find("Amphitheater/2"));
        int gold = Money;
        Input.Press(828, 288);   // performer 2 stands at (1.5, -3.5) before the camera at (0, 0)
        Host.Frame();
        Host.Run(1);
        Assert.Equal("+600", Text("UIRoot/noticestation/GoldCoinWindow(Clone)/Text"));
        Assert.InRange(Money - gold, 600, 609);   // 1 a second for the job, times Theatre_Reward; the job's pay may come too
        // After paying, performer 2 is replaced by a 2_2 object that leaves on its own. After
        // another 2.1 seconds the forced performer spawns again.
        Assert.Null(Find("Amphitheater/2"));
        Assert.NotNull(Find("Amphitheater/2_2"));
        World.Until(() => Find("Amphitheater/2_2") == null);
        Thread.Sleep(2100);
        Host.Frame();
        Assert.NotNull(Find("Amphitheater/2"));

        // Performer 4 plays a chat: its animator's Chat flag is on, and after 3.1 seconds it is
        // hidden with the flag off. A smoke effect and a Walk object take its place, and both are
        // gone by the time Walk is removed.
        theatre.SetForceThing(4);
        Thread.Sleep(2100);
        Host.Frame();
        var chat = Find("Amphitheater/4");
        Assert.True(chat.GetComponent<Animator>().GetBool("Chat"));
        Host.Run(3.1f);
        Assert.False(chat.activeSelf);
        Assert.False(chat.GetComponent<Animator>().GetBool("Chat"));
        Assert.NotNull(Find("Amphitheater/SmokeExplosionWhite(Clone)"));
        Assert.NotNull(Find("Amphitheater/Walk"));
        World.Until(() => Find("Amphitheater/Walk") == null);
        Assert.Null(Find("Amphitheater/SmokeExplosionWhite(Clone)"));
        Thread.Sleep(2100);
        Host.Frame();
        Assert.NotNull(Find("Amphitheater/4"));
    }

    [Fact]
    public void ThePriceShownAndChargedIsDiscountedBySmallAndSpecialFurnitureBuffs()
    {
        // With 180 gold against a discounted price of 174, the grey bottom must be cleared within
        // 1.5 seconds.
        Lobby("\"Money\": 180, \"Buffs\": {\"3001\": 1000, \"2000\": 333}, \"NormalFurnitureDict\": {\"Dask\": {\"Id\": 301, \"Level\": 1, \"Status\": 2, \"TotalLv\": 2}}");
        Assert.Equal("174", Text(Dask + "PriceText"));   // ceil(200 x (1 - 0.1 - 0.0333))
        Assert.Equal("书桌价格-10%", Text(Dask + "Tag/BuffMsg"));
        Host.Run(1.5f);
        Assert.Null(Find(Dask + "Bg/Bottom/BottomGrey"));
        int gold = Money;
        Click(Dask);
        Assert.Equal(gold - 174, Money);
        Assert.Equal("261", Text(Dask + "PriceText"));   // ceil(300 x 0.8667)
        // Clearing buff 2000 and sending the command recomputes the price from the 10%
        // small-furniture discount alone: ceil(300 x 0.9) = 270.
        Game.GetModel<IBuffModel>().CreateOrUpdateBuff(2000, 0);
        Game.SendCommand(new UpdateFurnitureBuffToDiscountCommand());
        Assert.Equal("270", Text(Dask + "PriceText"));
    }

    [Fact]
    public void TheLastLevelMovesToTheNextSuiteAndTheTopSuiteEndsAtMax()
    {
        // Dask is at level 2 of 3, so one click completes suite 301. The suite moves to 302 and
        // shows that suite's first price, 400.
        Lobby("\"Money\": 5000, \"NormalFurnitureDict\": {\"Dask\": {\"Id\": 301, \"Level\": 2, \"Status\": 2, \"TotalLv\": 3}}");
        Click(Dask);
        Assert.Equal("实木书桌", Text(Dask + "GoodsName"));
        Assert.Equal("400", Text(Dask + "PriceText"));
        Assert.Equal(302, Game.GetSystem<INormalFurnitureSystem>().GetNorSuiteDict()["Dask"].Id);
        World.Until(() => Find("TwoD/suite/Dask/302") != null && Find("TwoD/suite/Dask/301") == null);
        World.Until(() => Find("UICamera") != null && Find("Amphitheater/FurnitureUpdate") == null);

        Click(Dask);
        Click(Dask);
        int gold = Money;
        Click(Dask);
        // The third click after that charges 800 and reaches the top level. There the cell shows
        // the max label with a price of 0, buff 1001 reads 216000, and no errors were logged.
        Assert.Equal(gold - 800, Money);
        Assert.Equal("满级", Text(Dask + "ProgressBg/Text"));
        Assert.Equal("0", Text(Dask + "PriceText"));
        Assert.Equal(216000, Buff("1001"));
        Assert.Equal(0, Host.ErrorCount);
        Assert.Equal(new[] { "302", "Effect_ShenJi" }, Shown("TwoD/suite/Dask").Select(t => t.name));
        // A click at max charges nothing and opens the tips window instead of the banner.
        Click(Dask);
        Host.Frame();
        Assert.Equal(gold - 800, Money);
        Assert.Equal("该家具已满级", Text("UIRoot/noticestation/TipsWindow/Panel/Msg"));
    }

    [Fact]
    public void ASuiteOfOneLevelShowsAndChargesItsSinglePrice()
    {
        Lobby("\"Level\": 2, \"Money\": 1000, \"NormalFurnitureDict\": {\"Dask\": {\"Id\": 301, \"Status\": 1}, \"Bed\": {\"Id\": 602, \"Status\": 1}}");
        var bed = MonoSingleton<Hall.LoadingGameConf>.Instance.NormalSuiteDictById[602];
        // UpLevel is overwritten in the loaded config to hold a single price, and the unlock
        // command then rebuilds the Bed cell from it.
        bed.UpLevel = "800";   // one price, no separator
        bed.BuffValue = "400";
        Game.SendCommand(new UnlockNormalFurnitureCommand("Bed"));
        // Index 1 counts only shown cells, and here it is the Bed cell after the Dask cell.
        var cell = Shown(W + "LobbyWindow/Bottom/NormalFurniture/Viewport/Content")[1].Find("UnLock");
        Assert.Equal("800", cell.Find("PriceText").GetComponent<Text>().text);
        EventSystem.Click(cell.gameObject);
        // 1000 minus the single price of 800 leaves 200, and the one level it buys is already the
        // top, so the cell shows the max label.
        Assert.Equal(200, Money);
        Assert.Equal("满级", cell.Find("ProgressBg/Text").GetComponent<Text>().text);
    }

    /// <summary>The theatre system alone on a new save, every Update due (a negative interval).</summary>
    static (ISmallAmphitheaterSystem theatre, List<int> spawned) Theatre()
    {
        // The world is reset and the CSV config and game data are loaded without a lobby scene or
        // a server.
        World.Fresh();
        MonoSingleton<Hall.LoadingGameConf>.Instance.LoadingCsv();
        FindingLoveGame.FindingLoveGame.InitData();
        var spawned = new List<int>();
        // Every spawn event appends the performer id in order, so spawned[^1] is always the latest
        // performer.
        Game.RegisterEvent<SpawnSmallAmphitheaterEvent>(e => spawned.Add(e.Info.Id.Value));
        Game.SendEvent<GameStartEvent>();
        var theatre = Game.GetSystem<ISmallAmphitheaterSystem>();
        theatre.SetTriggerTime(-1);
        // A fixed seed keeps the weighted draws the same on every run.
        UnityEngine.Random.InitState(6);
        return (theatre, spawned);
    }

    [Fact]
    public void AReloadedLobbyPlaysAnUpgradeAnimationOnce()
    {
        Lobby("");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
        Host.Run(2);
        int done = 0;
        // After the Lobby scene has been reloaded, the animation's completion callback must run
        // exactly once within 2.5 seconds.
        Game.SendCommand(new FurnitureUpdateAnimCommand(Vector3.zero, () => done++, null));
        Host.Run(2.5f);
        Assert.Equal(1, done);
    }

    [Fact]
    public void PerformersComeByTheirWeights()
    {
        var (theatre, spawned) = Theatre();
        for (int i = 0; i < 4000; i++)
        {
            theatre.Update();
            // Ending the latest performer right away leaves none out, so each Update spawns
            // exactly one. That gives 4000 draws and expected counts of 4000 x weight / 100,
            // checked within 100.
            Game.SendCommand(new SmallAmphitheaterOverCommand(spawned[^1]));
        }
        Assert.Equal(4000, spawned.Count);
        var share = new[] { 1200, 800, 1200, 800 };   // weights 30, 20, 30, 20
        for (int id = 1; id <= 4; id++) Assert.InRange(spawned.Count(s => s == id), share[id - 1] - 100, share[id - 1] + 100);
    }

    [Fact]
    public void AtMostTwoRewardPerformersAndOneOtherAreOutAtOnce()
    {
        var (theatre, spawned) = Theatre();
        // 200 due updates fill every slot: performers 1 and 2 plus exactly one with an id above 2.
        for (int i = 0; i < 200; i++) theatre.Update();
        Assert.Equal(new[] { 1, 2 }, spawned.Where(id => id <= 2).OrderBy(id => id));
        Assert.Single(spawned.Where(id => id > 2));
        int other = spawned.Single(id => id > 2);

        // Ending the other performer frees only its own slot, so exactly one more performer
        // arrives, again with an id above 2.
        Game.SendCommand(new SmallAmphitheaterOverCommand(other));
        for (int i = 0; i < 200; i++) theatre.Update();
        Assert.Single(spawned.Skip(3));
        Assert.True(spawned[3] > 2);

        // Ending performer 1 frees a reward slot, and only performer 1 comes back to fill it.
        Game.SendCommand(new SmallAmphitheaterOverCommand(1));
        for (int i = 0; i < 200; i++) theatre.Update();
        Assert.Equal(new[] { 1 }, spawned.Skip(4));
    }
}
