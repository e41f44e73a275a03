/*
 * Tracks progress on the current normal task, pays its rewards, and holds CSV loading and shared
 * game helpers. TaskSlgtSc builds task configs with parsed rewards in Start. It keeps the active
 * task id and its progress as the first entry of the task model's NormalTskDic, and registers one
 * change handler on the model value that the task type watches. Each handler recomputes or adds to
 * the progress, caps it at ConditionNum, saves it and refreshes the task views, and RewardTask
 * unregisters that handler, pays out, stores the next task id and registers again. CsvController
 * turns CSV text into row dictionaries and typed objects by reflection, and TheGameUtils.init
 * fills static constants from global config and creates the game singletons.
 */
using System.Collections.Generic;
using UnityEngine;
using FindingLoveGame;
using QFramework;
using System.Linq;
using Game.View;
using Hall;
using Common;
using Game;
using DG.Tweening;
using UnityEngine.UI;
using YUtils;
using System;

/// <summary>
/// 任务sgltsc
/// </summary>
public class TaskSlgtSc : MonoSingleton<TaskSlgtSc>, IController
{
    /// <summary>
    /// Reward item ids that RewardFun and the icon lookup handle specially; they are matched
    /// against ids parsed from the config ItemId strings.
    /// </summary>
    public enum RewardId
    {
        Money = 10000,
        PlayerChip_20002 = 20002
    }

    /// <summary>
    /// Task configs keyed by Id, each with its ItemId string already parsed into Rewards; filled
    /// once in Start from LoadingGameConf.
    /// </summary>
    public Dictionary<int, NormalTskCfgSon> NormalTskCfgSons = new Dictionary<int, NormalTskCfgSon>();
    public Dictionary<int, MainTskCfgSon> MainTskCfgSons = new Dictionary<int, MainTskCfgSon>();
    public int CurrMainTaskChapterNum;
    public int CurrTotalFlowerNum;

    /// <summary>
    /// Parses the first key of NormalTskDic as an int and looks it up, so it throws when the
    /// dictionary is empty or the id has no config; every handler depends on Start having seeded
    /// the dictionary first.
    /// </summary>
    public NormalTskCfgSon CurrNormalCfg
    {
        get
        {
             return NormalTskCfgSons[int.Parse(this.GetModel<ITaskModel>().NormalTskDic.First().Key)];
        }
    }
    public delegate void TaskCallBack();
    public TaskCallBack onTaskMainPageClose;

    /// <summary>
    /// Values match the TaskType column of the normal task config; initTask and endTask switch on
    /// the same cases, so a new type needs a register in one and the matching unregister in the
    /// other.
    /// </summary>
    public enum TaskType
    {
        UpgradeFurn = 1,// 升级家具
        Clean = 2,//清理
        EarnMoney = 3,//赚钱
        PassLvl = 4,//关卡通过
        GetFlower = 5,//获取爱心（花）
        BackGroundLvlUp = 6,//提升游戏时间（背景）等级
        OwnSmallFurns = 7,//拥有多少小家具
        OwnNpcs = 8,//拥有多少npc
        UpgradeFurnTo = 9,//提升家具到某级
    }

    ITaskModel mTaskModel;

    void Start()
    {
        mTaskModel = this.GetModel<ITaskModel>();
        foreach (var kv in MonoSingleton<LoadingGameConf>.Instance.NormalTskCfgs)
        {
            // Add throws on a repeated Id, so config Ids must be unique.
            NormalTskCfgSons.Add(kv.Value.Id, new NormalTskCfgSon(kv.Value));
        }
        foreach (var kv in MonoSingleton<LoadingGameConf>.Instance.MainTskCfgs)
        {
            MainTskCfgSons.Add(kv.Value.Id, new MainTskCfgSon(kv.Value));
        }

        // A fresh save starts at the first NormalTskCfgSons entry with progress 0, which is why
        // the configs are loaded before this step.
        if (mTaskModel.NormalTskDic == null)
        {
            mTaskModel.NormalTskDic = new Dictionary<string, int>();
            mTaskModel.NormalTskDic.SaveSet(NormalTskCfgSons.First().Value.Id, 0);
            mTaskModel.SaveNormalTskDic();
        }
        // Runs for both fresh and restored saves, so progress kept in the save resumes under the
        // saved task id.
        initTask();
    }


    /// <summary>
    /// Registers the handler that matches the active task's type; count-based types sync progress
    /// from the current state first, so an already-met condition shows at once, while Clean
    /// registers nothing.
    /// </summary>
    void initTask()
    {
        switch ((TaskType)CurrNormalCfg.TaskType)
        {
            case TaskType.EarnMoney:
                // The current money becomes the baseline, so onMoneyAdd only counts increases made
                // after the task starts.
                tempMoneyNum = TheGameUtils.PBM.Money.Value;
                this.GetModel<IPlayerBaseModel>().Money.Register(onMoneyAdd);
                break;
            case TaskType.UpgradeFurn://任意家具升级
                this.GetModel<INormalFurnitureModel>().WhoLevel.Register(onFurnAdd);
                break;
            case TaskType.UpgradeFurnTo://提升某类型家具到多少级
                updateTypeFurnLvl();
                this.GetModel<INormalFurnitureModel>().WhoLevel.Register(onFurnAddTo);
                break;
            case TaskType.PassLvl://出场某个位置
                // Resets the pass value to 0 before registering, so the task starts from a known
                // value.
                this.GetModel<IStoryModel>().RandomPass.Value = 0;
                this.GetModel<IStoryModel>().RandomPass.Register(onPassLvlAdd);
                break;
            case TaskType.GetFlower://收集花
                this.GetModel<IStoryModel>().CollectHeart.Register(onFlowerAdd);
                break;
            case TaskType.BackGroundLvlUp://提升背景等级
                updateBGLvlNum();
                this.GetModel<IPlayerBaseModel>().Level.Register(onBGLvlAdd);
                break;
            case TaskType.OwnSmallFurns://提升小家具数量
                updateSmallFuniNum();
                this.GetModel<ISmallFurnitureModel>().SmallFurnitureCount.Register(onSmallFuniAdd);
                break;
            case TaskType.OwnNpcs://提升npc数量
                updatedNpcNum();
                this.GetModel<INpcModel>().UnlockNpcCount.Register(onNpcAdd);
                break;
        }

        // Views refresh for every type, including Clean, which has no handler.
        UpdateView();
    }

    //家具类型提升到多少级
    void updateTypeFurnLvl()
    {
        // Takes the highest TotalLv among owned suites whose configured Type equals ConditionId;
        // matching suites at levels 2 and 4 with ConditionNum 3 store 3, and with no match
        // progress is 0.
        int temp = 0;
        foreach (var i in this.GetSystem<INormalFurnitureSystem>().GetNorSuiteDict())
        {
            if (MonoSingleton<LoadingGameConf>.Instance.NormalSuiteDictById[i.Value.Id].Type == CurrNormalCfg.ConditionId)
            {
                temp = Mathf.Max(temp, i.Value.TotalLv);
            }
        }
        setNum(temp);
    }

    //背景提升等级
    void updateBGLvlNum()
    {
        //设置数据
        int temp = TheGameUtils.PBM.Level.Value > CurrNormalCfg.ConditionNum ? CurrNormalCfg.ConditionNum : TheGameUtils.PBM.Level.Value;
        // Progress is recomputed from the player level instead of added to, so repeated level
        // events cannot overcount; level 7 with ConditionNum 5 stores 5.
        mTaskModel.NormalTskDic.SaveSet(CurrNormalCfg.Id, temp);
        mTaskModel.SaveNormalTskDic();
    }

    //小家具数量
    void updateSmallFuniNum()
    {
        // A null list counts as zero owned items.
        int num = this.GetModel<ISmallFurnitureModel>().SmallFurnitureList == null ? 0 : this.GetModel<ISmallFurnitureModel>().SmallFurnitureList.Count;
        int temp = num > CurrNormalCfg.ConditionNum ? CurrNormalCfg.ConditionNum : num;
        mTaskModel.NormalTskDic.SaveSet(CurrNormalCfg.Id, temp);
        mTaskModel.SaveNormalTskDic();
    }

    void setNum(int count)
    {
        // Caps progress at ConditionNum before saving; a count of 7 with ConditionNum 5 stores 5,
        // and a count of 3 stores 3.
        int temp = count > CurrNormalCfg.ConditionNum ? CurrNormalCfg.ConditionNum : count;
        mTaskModel.NormalTskDic.SaveSet(CurrNormalCfg.Id, temp);
        mTaskModel.SaveNormalTskDic();
    }

    //npc数量
    void updatedNpcNum()
    {
        // A null dictionary counts as zero NPCs.
        int num = this.GetModel<INpcModel>().NpcDict == null ? 0 : this.GetModel<INpcModel>().NpcDict.Count;
        setNum(num);
    }

    void onBGLvlAdd(int v)
    {
        updateBGLvlNum();
        UpdateView();
    }

    void onNpcAdd(int v)
    {
        updatedNpcNum();
        UpdateView();
    }

    void onPassLvlAdd(int v)
    {
        // Any pass completes the task in one step.
        mTaskModel.NormalTskDic.SaveSet(CurrNormalCfg.Id, 1);
        mTaskModel.SaveNormalTskDic();
        UpdateView();
    }

    void onSmallFuniAdd(int v)
    {
        updateSmallFuniNum();
        UpdateView();
    }

    void onFlowerAdd(int v)
    {
        // Adds the callback value to the stored progress rather than replacing it; progress 2 plus
        // v 3 gives 5 before the cap.
        int temp = v + mTaskModel.NormalTskDic.First().Value;
        temp = temp > CurrNormalCfg.ConditionNum ? CurrNormalCfg.ConditionNum : temp;
        mTaskModel.NormalTskDic.SaveSet(CurrNormalCfg.Id, temp);
        mTaskModel.SaveNormalTskDic();
        UpdateView();
    }

    void onFurnAdd(string str)
    {
        // Compares the text before the first '-' with ConditionId; only a match adds one to
        // progress, capped by setNum, and non-numeric text makes int.Parse throw.
        if (int.Parse(str.Split('-')[0]) == CurrNormalCfg.ConditionId)
        {
            int temp = mTaskModel.NormalTskDic.First().Value + 1;
            setNum(temp);
            UpdateView();
        }
    }

    void onFurnAddTo(string str)
    {
        // Recomputes the best matching suite level instead of counting events, so several events
        // for one upgrade cannot overcount.
        if (int.Parse(str.Split('-')[0]) == CurrNormalCfg.ConditionId)
        {
            updateTypeFurnLvl();
            UpdateView();
        }
    }

    /// <summary>
    /// Last money value seen; the difference to the next value is the amount earned.
    /// </summary>
    int tempMoneyNum;
    void onMoneyAdd(int value)
    {
        // With a baseline of 100, a new value of 150, progress 30 and ConditionNum 60, dv is 50,
        // the sum 80 is capped to 60 and the handler is unregistered; a drop in money only moves
        // the baseline.
        int dv = value - tempMoneyNum;
        if (dv > 0)
        {
            int temp = mTaskModel.NormalTskDic.SaveGet(CurrNormalCfg.Id) + dv;
            if (temp >= CurrNormalCfg.ConditionNum)
            {
                temp = CurrNormalCfg.ConditionNum;
                endTask();
            }
            mTaskModel.NormalTskDic.SaveSet(CurrNormalCfg.Id, temp);
            mTaskModel.SaveNormalTskDic();
        }
        tempMoneyNum = value;
        UpdateView();
    }

    public void RewardTask()
    {
        // Must run while the old id is still in NormalTskDic, because it picks the handler to
        // unregister from the current task's type; run later, the old handler would stay
        // registered.
        endTask();
        this.SendCommand(new PlaySoundCommand(SoundType.GetAwardSound));

        //发奖励
        RewardFun(CurrNormalCfg.Rewards);

        //设置新手任务
        int nextId = CurrNormalCfg.NextId;
        // Clearing first makes the next id the first entry, which is the one CurrNormalCfg reads.
        mTaskModel.NormalTskDic.Clear();
        mTaskModel.NormalTskDic.SaveSet(nextId, 0);
        mTaskModel.SaveNormalTskDic();

        //重新刷新一下
        initTask();
    }

    /// <summary>
    /// Only the two RewardId keys pay out; any other item id in the map is ignored.
    /// </summary>
    public void RewardFun(Dictionary<int, int> res)
    {
        foreach (var i in res)
        {
            switch (i.Key)
            {
                case (int)RewardId.Money://通用货币
                    this.GetSystem<IPlayerBaseSystem>().AddMoney(i.Value, true);
                    break;
                case (int)RewardId.PlayerChip_20002: //玩家礼包
                    this.GetSystem<IBagSystem>().AddGoods(i.Key, i.Value);
                    break;
            }
        }
    }

    //解绑
    void endTask()
    {
        // Unregisters the handler initTask registered for this type; onMoneyAdd also calls it when
        // the money task completes, so RewardTask can unregister that handler a second time.
        switch ((TaskType)CurrNormalCfg.TaskType)
        {

            case TaskType.EarnMoney:
                this.GetModel<IPlayerBaseModel>().Money.UnRegister(onMoneyAdd);
                break;

            case TaskType.GetFlower:
                this.GetModel<IStoryModel>().CollectHeart.UnRegister(onFlowerAdd);
                break;
            case TaskType.BackGroundLvlUp://提升背景等级
                this.GetModel<IPlayerBaseModel>().Level.UnRegister(onBGLvlAdd);
                break;
            case TaskType.OwnNpcs://提升npc数量
                this.GetModel<INpcModel>().UnlockNpcCount.UnRegister(onNpcAdd);
                break;
            case TaskType.OwnSmallFurns://提升小家具数量
                this.GetModel<ISmallFurnitureModel>().SmallFurnitureCount.UnRegister(onSmallFuniAdd);
                break;
            case TaskType.PassLvl://出场某个
                this.GetModel<IStoryModel>().RandomPass.UnRegister(onPassLvlAdd);
                break;
            case TaskType.UpgradeFurn:
                this.GetModel<INormalFurnitureModel>().WhoLevel.UnRegister(onFurnAdd);
                break;
            case TaskType.UpgradeFurnTo:
                this.GetModel<INormalFurnitureModel>().WhoLevel.UnRegister(onFurnAddTo);
                break;
            case TaskType.Clean:
                break;
        }
    }

    public void UpdateView()
    {
        // Null-conditional calls skip any view whose Ins is null, so progress still updates while
        // those views are absent.
        TaskBtnSc.Ins?.UpdateView();
        NormalTskWin.Ins?.UpdateView();
    }

    void Update()
    {

    }

    /// <summary>
    /// Binds this controller to the FindingLoveGame architecture, which GetModel, GetSystem and
    /// SendCommand use to find their targets.
    /// </summary>
    IArchitecture IBelongToArchitecture.GetArchitecture()
    {
        return Architecture<FindingLoveGame.FindingLoveGame>.Interface;
    }
}



/// <summary>
/// Copies the base config's properties and parses ItemId as ';'-separated 'id|amount' pairs, so
/// "10000|50;20002|1" gives {10000:50, 20002:1}; pairs with fewer than two parts are skipped, a
/// repeated id keeps the last amount, and non-numeric parts make int.Parse throw.
/// </summary>
public class NormalTskCfgSon : NormalTskCfg
{
    public Dictionary<int, int> Rewards = new Dictionary<int, int>();
    public NormalTskCfgSon(NormalTskCfg cfg)
    {
        SomeUtils.CopyProp(cfg, this);
        foreach (var i in cfg.ItemId.Split(';'))
        {
            var temp = i.Split('|');
            if (temp.Length >= 2)
            {
                Rewards[int.Parse(temp[0])] = int.Parse(temp[1]);
            }
        }
    }
}

/// <summary>
/// Same property copy and ItemId parsing as NormalTskCfgSon, applied to main task configs.
/// </summary>
public class MainTskCfgSon : MainTskCfg
{
    public Dictionary<int, int> Rewards = new Dictionary<int, int>();
    public MainTskCfgSon(MainTskCfg cfg)
    {
        SomeUtils.CopyProp(cfg, this);
        foreach (var i in cfg.ItemId.Split(';'))
        {
            var temp = i.Split('|');
            if (temp.Length >= 2)
            {
                Rewards[int.Parse(temp[0])] = int.Parse(temp[1]);
            }
        }
    }
}

public class CsvController
{


    /// <summary>
    /// 加载CSV表格文件
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="firstDesc">是否第一行为中文描述</param>
    /// <param name="byId">第一行单元格是否为ID</param>
    /// <returns>返回文件所有内容</returns>
    public static Dictionary<string, Dictionary<string, string>> LoadCsvFile(string path, bool firstDesc = true, bool byId = false)
    {
        List<string[]> parseFileLines = new List<string[]>();//存储解析CSV表格后的每一行数据
        parseFileLines.Clear();
        Dictionary<string, Dictionary<string, string>> temp = new Dictionary<string, Dictionary<string, string>>();

        // Returns null when the asset can't be loaded, and LoadCsvData turns that into an empty
        // result.
        var loader = QFramework.ResLoader.Allocate();
        UnityEngine.TextAsset textAsset = loader.LoadSync<UnityEngine.TextAsset>("textasset", path);
        if (textAsset == null)
        {
            UnityEngine.Debug.Log("Localization模块无效，因为没有获取到表格文件");
            return null;
        }

        //按行读取表格
        var fileStream = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(textAsset.text)), System.Text.Encoding.Default);
        string splitLineString;
        //正则表达式用于解析CSV表格
        string pattern = ",(?=(?:[^\\\"]*\\\"[^\\\"]*\\\")*[^\\\"]*$)";
        while ((splitLineString = fileStream.ReadLine()) != null)
        {
            string[] parseStrings = System.Text.RegularExpressions.Regex.Split(splitLineString, pattern);
            // Lines whose first field is empty, blank lines included, are dropped before row
            // positions are counted.
            if (parseStrings[0].Length != 0)
                parseFileLines.Add(parseStrings);

        }
        fileStream.Close();
        loader.Recycle2Cache();
        //读取对应行数据的Id与变量名
        int startRow = 1;

        if (!firstDesc)
            startRow = 0;

        // With firstDesc the first kept line is a description row and the second is the header;
        // without it the first line is the header.
        string[] keys = parseFileLines[startRow];
        for (int i = startRow + 1; i < parseFileLines.Count; i++)
        {
            var items = parseFileLines[i];

            Dictionary<string, string> csv = new Dictionary<string, string>();
            for (int j = 0; j < items.Length; j++)
            {
                string sKey = keys[j];
                if (sKey.Length != 0)
                {
                    string sValue = items[j];
                    // Upper-cases the first letter of each header name so it matches property
                    // names in LoadCsvData, turning id into Id; empty header cells drop their
                    // column.
                    string uppercaseSKey = sKey.Substring(0, 1).ToUpper() + sKey.Substring(1);//将表头的变量名字首字母变大写
                    csv.Add(uppercaseSKey, sValue);
                }
            }

            var index = i - startRow - 1;

            // With byId the first cell is the row key, and a repeated id makes Add throw.
            temp.Add(byId ? items[0] : index.ToString(), csv);
        }
        return temp;
    }


    /// <summary>
    /// 加载CSV表格文件
    /// 暂时只会返回1表格一章节所有的内容，需要手动根据章节Id将解析得到的数据赋值到对应的内存中，供游戏运行时找对应的数据
    /// </summary>
    /// <param name="csvFilePath">路径</param>
    /// <param name="firstDesc">是否第一行为中文描述</param>
    /// <param name="byId">第一行单元格是否为ID</param>
    /// <returns>返回文件所有内容</returns>

    public static Dictionary<int, T_CsvData> LoadCsvData<T_CsvData>(string csvFilePath, bool firstDesc = true, bool byId = false)
    {
        Dictionary<int, T_CsvData> dict = new Dictionary<int, T_CsvData>();
        Dictionary<string, Dictionary<string, string>> rawData;
        //获取该类型(T_CsvData类型)的所有可访问属性(int,float,sting,等)
        System.Reflection.PropertyInfo[] properties = typeof(T_CsvData).GetProperties();
        rawData = LoadCsvFile(csvFilePath, firstDesc, byId);
        if (rawData == null)
        {
            UnityEngine.Debug.LogWarning("err");
            return dict;
        }

        //按行加载csv表格文件中的数据
        foreach (string key in rawData.Keys)
        {
            //获取到所有变量名和对应的对应行数的值的键值对
            Dictionary<string, string> item = rawData[key];

            //创建获得的类型的对象
            T_CsvData infoObj = System.Activator.CreateInstance<T_CsvData>();

            //遍历所有属性
            foreach (System.Reflection.PropertyInfo property in properties)
            {
                //根据表中的内容修改属性值
                if (item[property.Name].Length == 0)
                {
                    // Each property name must exist as a capitalized header, or the item lookup
                    // throws KeyNotFoundException.
                    switch (property.PropertyType.Name)
                    {
                        case "Int32":
                        case "Int64":
                        case "Single":
                        case "Double":
                            // Empty number cells become -999 so the conversion below does not
                            // fail on an empty string.
                            item[property.Name] = "-999";
                            break;
                        case "System.String":
                            item[property.Name] = "";
                            break;
                    }
                }

                //根据表格第一行对应的list<string>的类型设置变量值（通过反射设置）
                //infoObj的意思是实例化后T_CsvData类型的对象
                //Convert.ChangeType(item[property.Name], property.PropertyType)表示将()中的数据按照property.PropertyType(属性类型)转为对应类型
                property.SetValue(infoObj, System.Convert.ChangeType(item[property.Name], property.PropertyType), null);
            }

            // Row keys become int keys, so with byId the first column must hold integers; without
            // it the keys are 0, 1, 2 in row order.
            dict[System.Convert.ToInt32(key)] = infoObj;
        }

        return dict;
    }

}



/// <summary>
/// 游戏通用方法
/// </summary>
public static class TheGameUtils
{
    //表格值
    public static int Work_Rate;
    public static int Random_Event_Rate;
    public static int Max_Event_Limit;
    public static int Daily_Event_Limit;
    public static int Work_Offline_Max_Limit;
    public static int Work_Offline_Min_Limit;
    public static int Max_Vitality;
    public static int Vitality_Recover_Rate;
    public static int Event_Open_Level;
    public static int Fast_Offline_Open_Level;

    public static readonly int MIN_OFFLINE_GAP = 600;
    public static readonly int MAX_OFFLINE_GAP = 28800;
    public static readonly int HourToSec = 3600;
    public static string SCREEN_SHOT_URL = "";
    public static readonly int UI_LAYER_NUM = 5;
    public static readonly string TIP_WIN_NAME = "提示";
    public static readonly int CHILD_GAME_TIME_LIMIT = 3600;//1小时
    public static readonly int MAX_BUY_STREN_TIME = 3;
    public static readonly int ADD_STREN_NUM = 3;
    public static readonly string MAX_TXT = "Max";
    public static int Theatre_Reward = 0;
    public static IPlayerBaseSystem PBS;
    public static IReadOnlyGlobalConfigModel mReadOnlyGlobalConfigModel;
    public static IPlayerBaseModel PBM = null;

    /// <summary>
    /// Needs mReadOnlyGlobalConfigModel set first; each constant whose STR_key names a public
    /// static field here overwrites that field, and keys with no such field fail inside the try and
    /// are skipped.
    /// </summary>
    public static void init()
    {
        foreach (var kv in mReadOnlyGlobalConfigModel.GlobalConstDict)
        {
            try
            {
                typeof(TheGameUtils).GetField(kv.Value.STR_key).SetValue(typeof(TheGameUtils), kv.Value.Value);
            }
            catch (Exception e) { }
        }
        SCREEN_SHOT_URL = Application.persistentDataPath + "/screenshot.png";
        // Reading Instance creates each singleton in this order, before StrengthGOSc is
        // initialised.
        _ = JobSgltSc.Instance;
        _ = TaskSlgtSc.Instance;
        _ = RedPointSc.Instance;
        _ = AllSgltSc.Instance;
        _ = PangleSgltSc.Instance;
        StrengthGOSc.Instance.initOnce();
    }


    /// <summary>
    /// 判断当前时间是否是跨天了
    /// </summary>
    /// <returns></returns>
    public static bool GetJumpDay => JumpDay(PBS);
    /// <summary>
    /// True when at least 24 hours have passed since the stored last time or the day of month
    /// differs; 23:00 on the 5th to 01:00 on the 6th is only two hours but still counts. A null
    /// time is read as "0".
    /// </summary>
    public static bool JumpDay(IPlayerBaseSystem mPlayerBaseSystem)
    {
        var time = mPlayerBaseSystem.GetLastTime();
        if (time == null) time = "0";
        var timeLastDate = Utils.TimeUtils.TimeHelper.GetTime(time);

        //判断上次登录时间和本地时间差了1天
        var dayPassed = (DateTime.Now - timeLastDate).TotalDays >= 1;
        //判断上次登录时间 年月日中任意一个不等于当前时间的年月日
        var dayChanged = timeLastDate.Day != DateTime.Now.Day;
        if (dayPassed)
            return true;
        else if (dayChanged)
            return true;

        return false;
    }

    /// <summary>
    /// Linear scan that returns the first constant whose STR_key matches; an unknown name returns
    /// 0, the same as a constant whose value is 0.
    /// </summary>
    public static int GetConstByName(string name)
    {
        foreach (var kv in mReadOnlyGlobalConfigModel.GlobalConstDict)
        {
            if (kv.Value.STR_key == name)
            {
                return kv.Value.Value;
            }
        }
        return 0;
    }

    public static string[] GetSplitArr(string str)
    {
        return null;
    }

    //物品icon路径拆分
    public static string GetIconPath(Story.ItemConfig info)
    {
        // Type 1 and type 3 items get their own folders, and every other type uses Common/icon/.
        string path = "Common/icon/";
        if (info.Type == 1)
            path = "UI/Hall/Book/xiaowujian/";
        if (info.Type == 3)
            path = "UI/Hall/suipian/";
        return path;
    }

    public static string GetIconPathById(int id)
    {
        // Throws KeyNotFoundException for an id that is not in ItemConfigDictById.
        string iconUrl = MonoSingleton<Story.LoadingChapterConf>.Instance.ItemConfigDictById[id].Icon;
        iconUrl = GetIconPath(MonoSingleton<Story.LoadingChapterConf>.Instance.ItemConfigDictById[id]) + iconUrl;
        return iconUrl;
    }

    /// <summary>
    /// Type checks come first, so the money sprite is used only for an item whose type is not 1, 2
    /// or 3; anything else returns null, and a null Icon is passed on as an empty name.
    /// </summary>
    public static Sprite GetIconHtfxSpriteById(int id)
    {
        Story.ItemConfig info = MonoSingleton<Story.LoadingChapterConf>.Instance.ItemConfigDictById[id];
        if (info.Type == 1)
        {
            return ResLoader.Allocate().LoadSync<Texture2D>("xiaowujian", info.Icon ?? "").CreateSprite();
        }
        else if (info.Type == 3 || info.Type == 2)
        {
            return ResLoader.Allocate().LoadSync<Texture2D>("suipian", info.Icon ?? "").CreateSprite();
        }
        else if (info.Id == (int)TaskSlgtSc.RewardId.Money)
        {
            return ResLoader.Allocate().LoadSync<Texture2D>("common", "common_icon3").CreateSprite();
        }
        return null;
    }
}

/// <summary>
/// 通用Ui控制器 , 如红心 体力 金币  只负责组件的显示变化
/// </summary>
public class CommonUISc : AbstractFindLoveGameController
{
    void Start()
    {
    }


    /// <summary>
    /// Empty in the base class; subclasses override it to redraw their parts.
    /// </summary>
    public virtual void UpdateView()
    {
       
    }

    void Update()
    {

    }
}


public static class MyDefine
{
    private static void Init()
    {

    }
}
