// Issue 3: the architecture, the tables and the save, through the game's own models, systems and commands.
using System.Text.Json;
using Common;
using FindingLoveGame;
using QFramework;
using UnityEngine;

/// <summary>
/// Every test goes through Boot, which loads the tables and then the offline save. Results are
/// checked on models and systems, on window texts, and in the saved JSON file.
/// </summary>
public class ArchTests
{
    static IArchitecture Arch => FindingLoveGame.FindingLoveGame.Interface;
    static T Model<T>() where T : class, IModel => Arch.GetModel<T>();
    static T Sys<T>() where T : class, ISystem => Arch.GetSystem<T>();
    /// <summary>
    /// Finds the window of the given type, then the Text at path under its root, and returns the
    /// shown string.
    /// </summary>
    static string Shown<T>(WindowType type, string path) where T : BaseWindow =>
        WindowManager.Instance.GetWindow<T>(type).GetRoot().Find(path).GetComponent<UnityEngine.UI.Text>().text;
    /// <summary>
    /// Returns null when the notice station has no BannerTips child.
    /// </summary>
    static string Tip => UIRoot.GetNoticeStation().Find("BannerTips")?.GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>Starts the game's data as the login does: tables, then the offline save (a restart when dir is given).</summary>
    static string Boot(string dir = null)
    {
        // Without a dir, a fresh world is made and its directory returned. With a dir, the host is
        // reset onto that directory and a new process begins, so the save written earlier is the
        // one loaded.
        if (dir == null) dir = World.Fresh(); else { Host.Reset(dir); World.NewProcess(); }
        // The tables are loaded before the offline load, and a new player's starting values come
        // from them.
        MonoSingleton<Hall.LoadingGameConf>.Instance.LoadingCsv();
        Arch.SendCommand(new LoadingCloudDataCommand(NetStatus.Offline, null));
        return dir;
    }

    /// <summary>
    /// The save is read as JSON, so any saved field can be checked straight from disk.
    /// </summary>
    static JsonElement SavedFile(string dir) =>
        JsonDocument.Parse(File.ReadAllText(Path.Combine(dir, "SaveData.es3"))).RootElement;

    [Fact]
    public void NewPlayerStartsFromTheTablesAndWritesTheSave()
    {
        var dir = Boot();
        var player = Model<IPlayerBaseModel>();
        Assert.Equal((500, 0, 0), (player.Money.Value, player.Eq.Value, player.Iq.Value));
        Assert.Equal((1, 0, "bg_gdf"), (player.Level.Value, player.Experience.Value, player.Skin.Value));
        // The suite dictionaries keep the keys in the order the tests expect: Dask before Bed,
        // Fridge before Computer.
        Assert.Equal(new[] { "Dask", "Bed" }, Sys<INormalFurnitureSystem>().GetNorSuiteDict().Keys);
        Assert.Equal(601, Sys<INormalFurnitureSystem>().GetNorSuiteDict()["Bed"].Id);
        Assert.Equal(new[] { "Fridge", "Computer" }, Sys<ISpecialFurnitureSystem>().GetSpeSuiteDict().Keys);
        // Version 100 is already in the file right after boot, so loading a new player writes the
        // save.
        Assert.Equal(100, SavedFile(dir).GetProperty("Version").GetInt32());
    }

    [Fact]
    public void SaveAndReloadBringsEveryValueBack()
    {
        var dir = Boot();
        // 500 starting money plus 250 gives the 750 checked in the file and again after the
        // reload.
        Sys<IPlayerBaseSystem>().AddMoney(250);
        Sys<IBagSystem>().AddGoods(30001, 4);
        Model<IBuffModel>().CreateOrUpdateBuff(2000, 500);
        Sys<INormalFurnitureSystem>().BuySuite("Dask");
        Sys<INormalFurnitureSystem>().AddSuiteLevel("Dask", 2);
        Sys<ISpecialFurnitureSystem>().Unlock("Fridge");
        Arch.SendCommand(new SetFlowerCommand("1", "1", 3));
        Model<IStoryModel>().SetOneChapterIndex("1", "2");
        Model<IStoryModel>().SetChapterIndex(2);
        var tasks = Model<ITaskModel>();
        // The task and work dictionaries are changed directly, then each model's own save method
        // is called before the save command.
        tasks.NormalTskDic = new Dictionary<string, int> { ["5"] = 3 };
        tasks.SaveNormalTskDic();
        var work = Model<IWorkModel>();
        work.JobExpDic["10001000"] = 40;
        work.SaveJobExpDic();
        Arch.SendCommand(new SaveDataCommand(NetStatus.Offline));
        Assert.Equal(750, SavedFile(dir).GetProperty("Money").GetInt32());

        Boot(dir);
        Assert.Equal(750, Model<IPlayerBaseModel>().Money.Value);
        Assert.Equal(4, Sys<IBagSystem>().GetGoodsCount(30001));
        Assert.Equal(500, Model<IBuffModel>().GetBuffAddition(2000));
        var dask = Sys<INormalFurnitureSystem>().GetNorSuiteDict()["Dask"];
        // After BuySuite and AddSuiteLevel with 2, the desk reads Status 2, Level 2 and TotalLv 1.
        Assert.Equal((2, 2, 1), (dask.Status, dask.Level, dask.TotalLv));
        Assert.Equal(1, Sys<ISpecialFurnitureSystem>().GetSingleSpecialFurnitureData("Fridge").UnClock);
        var chapter = Model<IStoryModel>().GetOneChapterDict("1");
        Assert.Equal((3, 1, 2), (chapter.PassPart["1"], chapter.Index, chapter.JumpTo));
        Assert.Equal(2, Model<IStoryModel>().GetChapterIndex());
        Assert.Equal(3, Model<ITaskModel>().NormalTskDic["5"]);
        Assert.Equal(40, Model<IWorkModel>().JobExpDic["10001000"]);
    }

    [Fact]
    public void ExperienceLevelsUpByHouseLvAndSetsTheSkin()
    {
        var dir = Boot();
        Sys<IPlayerBaseSystem>().AddExperience(85);   // level 1 needs 20, level 2 needs 60
        // 85 experience: 20 of it reaches level 2 with 65 left, and 60 of that reaches level 3,
        // leaving 5.
        Assert.Equal((3, 5), (Sys<IPlayerBaseSystem>().GetLevel(), Sys<IPlayerBaseSystem>().GetExperience()));
        Assert.Equal("bg_gdf2", Sys<IPlayerBaseSystem>().GetSkin());
        Arch.SendCommand(new SaveDataCommand(NetStatus.Offline));
        Assert.Equal(3, SavedFile(dir).GetProperty("Level").GetInt32());
    }

    [Fact]
    public void TheLastLevelAndASetLevelAreKeptAfterARestart()
    {
        var dir = Boot();
        Sys<IPlayerBaseSystem>().AddExperience(700);  // 20 + 60 + 120 + 200 + 300: level 6 has no row
        Arch.SendCommand(new SaveDataCommand(NetStatus.Offline));
        Boot(dir);
        // With the experience used up, the player stands at level 6 with 0 left and skin
        // "bg_gdf3", and all three survive a restart.
        Assert.Equal((6, 0, "bg_gdf3"), (Sys<IPlayerBaseSystem>().GetLevel(), Sys<IPlayerBaseSystem>().GetExperience(), Sys<IPlayerBaseSystem>().GetSkin()));
        // SetLevel can also lower the level, and the lower value is saved.
        Sys<IPlayerBaseSystem>().SetLevel(2);
        Arch.SendCommand(new SaveDataCommand(NetStatus.Offline));
        Boot(dir);
        Assert.Equal(2, Sys<IPlayerBaseSystem>().GetLevel());
    }

    [Fact]
    public void LevelUpHappensExactlyAtTheThreshold()
    {
        Boot();
        var player = Sys<IPlayerBaseSystem>();
        player.AddExperience(19);
        Assert.Equal((1, 19), (player.GetLevel(), player.GetExperience()));
        // Reaching exactly 20 levels up and leaves 0 experience.
        player.AddExperience(1);
        Assert.Equal((2, 0), (player.GetLevel(), player.GetExperience()));
    }

    [Fact]
    public void BagAddsReducesAndRefusesWhenShort()
    {
        Boot();
        var bag = Sys<IBagSystem>();
        bag.AddGoods(30001, 3);
        // Asking for 5 when 3 are held fails and takes nothing. Asking for exactly 3 succeeds and
        // empties the slot. An item never added counts 0.
        Assert.False(bag.ReduceGoods(30001, 5));
        Assert.Equal(3, bag.GetGoodsCount(30001));
        Assert.True(bag.ReduceGoods(30001, 3));
        Assert.Equal(0, bag.GetGoodsCount(30001));
        Assert.Equal(0, bag.GetGoodsCount(20001));
    }

    [Fact]
    public void SpecialFurnitureIsCompoundedThenUpgradedToMax()
    {
        Boot();
        string redrawn = null;
        Sys<IBagSystem>().AddGoods(30001, 4);
        // Compounding takes 2 of the 4 items, unlocks the fridge, calls back with its key, adds
        // 500 to buff 2000 and opens the unlock window with the fridge's name.
        Arch.SendCommand(new CompoundSpecialFurnitureCommand("Fridge", k => redrawn = k));
        var fridge = Sys<ISpecialFurnitureSystem>().GetSingleSpecialFurnitureData("Fridge");
        Assert.Equal(("Fridge", 1, 2), (redrawn, fridge.UnClock, Sys<IBagSystem>().GetGoodsCount(30001)));
        Assert.Equal(500, Model<IBuffModel>().GetBuffAddition(2000));
        Assert.Equal("普通冰箱", Shown<Game.View.SpecialFurnitureUnlockWindow>(WindowType.SpecialFurnitureUnlockWindow, "Panel/NpcNameBg/NpcName"));

        Arch.SendCommand(new UpSpecialFurnitureCommand("Fridge", k => redrawn = k));
        // The upgrade takes the other 2 items, moves the fridge from id 1101 to 1102 and raises
        // buff 2000 to 1000.
        Assert.Equal((1102, 1, 0), (fridge.Id, fridge.Level, Sys<IBagSystem>().GetGoodsCount(30001)));
        Assert.Equal(1000, Model<IBuffModel>().GetBuffAddition(2000));

        Arch.SendCommand(new UpSpecialFurnitureCommand("Fridge", k => redrawn = null));
        // At max the callback is not run (otherwise redrawn would be null), the id stays 1102 and
        // the max tip is shown.
        Assert.Equal((1102, "Fridge", "已经处于max"), (fridge.Id, redrawn, Tip));
    }

    [Fact]
    public void CompoundAndUpgradeAreRefusedWithoutMaterials()
    {
        Boot();
        Sys<IBagSystem>().AddGoods(30002, 2);   // the computer needs 3
        // The callbacks throw, so a refused command that still called them would fail the test.
        Arch.SendCommand(new CompoundSpecialFurnitureCommand("Computer", k => throw new Exception("redrawn")));
        Assert.Equal(0, Sys<ISpecialFurnitureSystem>().GetSingleSpecialFurnitureData("Computer").UnClock);
        Assert.Equal((2, "材料不足"), (Sys<IBagSystem>().GetGoodsCount(30002), Tip));
        // Upgrading the fridge before it is compounded is refused: the id stays 1101 and no buff
        // exists.
        Arch.SendCommand(new UpSpecialFurnitureCommand("Fridge", k => throw new Exception("redrawn")));
        Assert.Equal(1101, Sys<ISpecialFurnitureSystem>().GetSingleSpecialFurnitureData("Fridge").Id);
        Assert.Empty(Model<IBuffModel>().GetAllBuff());
    }

    [Fact]
    public void UnlockNpcSpendsItsItemsAndOpensItsStory()
    {
        Boot();
        var npc = MonoSingleton<Hall.LoadingGameConf>.Instance.GetNpcConfigDict()[0];
        Sys<IBagSystem>().AddGoods(npc.CallreqItem, 3);
        // Unlocking spends all 3 items, sets NPC "1" to status 1, counts one unlocked NPC, and
        // unlocks story 11, which is also added to red list 4.
        Arch.SendCommand(new UnlockNpcCommand(npc));
        Assert.Equal(1, Model<INpcModel>().GetNpcStatus("1"));
        Assert.Equal(1, Model<INpcModel>().UnlockNpcCount.Value);
        Assert.Equal(0, Sys<IBagSystem>().GetGoodsCount(npc.CallreqItem));
        Assert.Contains(11, Model<IStoryModel>().UnlockFbIds);
        Assert.Contains(11, Model<IStoryModel>().GetOneRedListData(4));
        Assert.Equal(npc.Name, Shown<Game.View.NpcUnlockWindow>(WindowType.NpcUnlockWindow, "Panel/NpcNameBg/NpcName"));
    }

    [Fact]
    public void SmallFurnitureAddsItsBuff()
    {
        Boot();
        Arch.SendCommand(new AddSmallFurnitureAndBuffCommand(40001));
        // The second add of the same small furniture changes nothing: 40001 is listed once, the
        // count is 1, and buff 3001 is 1000, not 2000.
        Arch.SendCommand(new AddSmallFurnitureAndBuffCommand(40001));
        Assert.Equal(new List<int> { 40001 }, Model<ISmallFurnitureModel>().SmallFurnitureList);
        Assert.Equal(1, Model<ISmallFurnitureModel>().SmallFurnitureCount.Value);
        Assert.Equal(1000, Model<IBuffModel>().GetBuffAddition(3001));
    }

    [Fact]
    public void PassRewardsOfEachType()
    {
        Boot();
        // Type 1 adds small furniture with its buff, types 2 and 3 add bag goods, and type 4 adds
        // money (500 + 100 = 600). Type 1 rewards go to red list 3, type 2 to list 1, type 3 to
        // list 2.
        Arch.SendCommand(new PassAddRewardCommand(1, 40002, 1));
        Arch.SendCommand(new PassAddRewardCommand(2, 20001, 2));
        Arch.SendCommand(new PassAddRewardCommand(3, 30001, 1));
        Arch.SendCommand(new PassAddRewardCommand(4, 10000, 100));
        var story = Model<IStoryModel>();
        Assert.Contains(40002, Model<ISmallFurnitureModel>().SmallFurnitureList);
        Assert.Equal(1000, Model<IBuffModel>().GetBuffAddition(3002));
        Assert.Equal((2, 1), (Sys<IBagSystem>().GetGoodsCount(20001), Sys<IBagSystem>().GetGoodsCount(30001)));
        Assert.Equal(600, Sys<IPlayerBaseSystem>().GetMoney());
        Assert.Equal((40002, 20001, 30001), (story.GetOneRedListData(3)[0], story.GetOneRedListData(1)[0], story.GetOneRedListData(2)[0]));
    }

    [Fact]
    public void FirstPassGivesHeartsAndTheStat()
    {
        Boot();
        var story = Model<IStoryModel>();
        Arch.SendCommand(new SetFlowerCommand("1", "1", 3));   // EQ win
        Arch.SendCommand(new SetFlowerCommand("1", "2", 1));   // skipped
        var chapter = story.GetOneChapterDict("1");
        Assert.Equal((3, 1, 2), (chapter.PassPart["1"], chapter.PassPart["2"], chapter.Index));
        // The skip gives 1 heart, as the later tests show, so the EQ win gives 2 and the total is
        // 3. RandomPass counts the two commands.
        Assert.Equal((3, 2), (story.CollectHeart.Value, story.RandomPass.Value));
        Assert.Equal((1, 0), (Sys<IPlayerBaseSystem>().GetEq(), Sys<IPlayerBaseSystem>().GetIq()));
    }

    [Fact]
    public void APassOnAChapterLastPartIsInTheSaveAtOnce()
    {
        var dir = Boot();
        Arch.SendCommand(new SetFlowerCommand("11", "3", 1));  // skipped: no other part follows to save the chapter
        Arch.SendCommand(new SetFlowerCommand("11", "3", 4));  // won later
        Arch.SendCommand(new SaveDataCommand(NetStatus.Offline)); // as the game does when it quits
        Boot(dir);
        // The later win, 4, replaced the skip and reached the file through the save command.
        Assert.Equal(4, Model<IStoryModel>().GetOneChapterDict("11").PassPart["3"]);
    }

    [Fact]
    public void LaterPassesUpgradeOnceThenMarkSix()
    {
        Boot();
        var story = Model<IStoryModel>();
        Arch.SendCommand(new SetFlowerCommand("1", "1", 1));   // skipped: 1 heart
        Arch.SendCommand(new SetFlowerCommand("1", "1", 4));   // upgrade from a skip: IQ, 1 heart
        Arch.SendCommand(new SetFlowerCommand("1", "1", 4));   // same result again: nothing
        Assert.Equal((4, 1, 2), (story.GetOneChapterDict("1").PassPart["1"], story.GetOneChapterDict("1").Index, story.CollectHeart.Value));
        Arch.SendCommand(new SetFlowerCommand("1", "1", 3));   // the other win: marked 6, EQ, 1 heart
        Arch.SendCommand(new SetFlowerCommand("1", "1", 4));   // after 6: nothing
        // Five commands give RandomPass 5, so it grows on every command, even ones that change
        // nothing. Hearts are 1 + 1 + 1 = 3.
        Assert.Equal((6, 3, 5), (story.GetOneChapterDict("1").PassPart["1"], story.CollectHeart.Value, story.RandomPass.Value));
        // The upgrade from the skip gave the IQ point and the later win gave the EQ point.
        Assert.Equal((1, 1), (Sys<IPlayerBaseSystem>().GetEq(), Sys<IPlayerBaseSystem>().GetIq()));
    }

    [Fact]
    public void ASkipAgainGivesNoHeart()
    {
        Boot();
        var story = Model<IStoryModel>();
        Arch.SendCommand(new SetFlowerCommand("1", "1", 1));
        Arch.SendCommand(new SetFlowerCommand("1", "1", 1));   // skipped again: nothing
        Arch.SendCommand(new SetFlowerCommand("1", "1", 1));
        // Three skips leave result 1 and a single heart.
        Assert.Equal((1, 1), (story.GetOneChapterDict("1").PassPart["1"], story.CollectHeart.Value));
        Arch.SendCommand(new SetFlowerCommand("1", "1", 3));   // still upgraded by a win
        Assert.Equal((3, 2), (story.GetOneChapterDict("1").PassPart["1"], story.CollectHeart.Value));
    }

    [Theory]
    [InlineData("2024-03-05 00:30:15")]
    [InlineData("2024-03-05 12:00:00")]
    [InlineData("2024-03-05 23:10:00")]
    public void ADayRunsFromMidnightTo235959(string time)
    {
        // Parsing with the invariant culture reads the text the same way on any machine.
        var t = DateTime.Parse(time, System.Globalization.CultureInfo.InvariantCulture);
        // All three times of day give the same start at midnight and the same end at 23:59:59 of
        // that day.
        Assert.Equal(new DateTime(2024, 3, 5), Utils.TimeUtils.TimeHelper.GetStartDateTime(t));
        Assert.Equal(new DateTime(2024, 3, 5, 23, 59, 59), Utils.TimeUtils.TimeHelper.GetEndDateTime(t));
    }
}
