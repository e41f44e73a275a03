/*
 * Central job controller and shared config store. initData builds the job and event tables and
 * seeds the experience dictionary. It also creates three hidden event buttons, restores saved
 * events, resets the daily count on a new day and pays offline income. After that, repeatAction
 * runs every 3 s: it may roll an event, pays salary and adds one experience point. It then
 * promotes the job when the next level's requirement is met and refreshes JobPageSc and
 * JobLobbyBtnSc. Other scripts read JobDicById, FirstIdsPerType and PBS from here.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QFramework;
using FindingLoveGame;
using YUtils;
using Common;
using static Common.Constant;
using Common.EventManager;
using Game.View;
using Base;
using Hall;
using static SomeUtils;
using static Utils.TimeUtils.TimeHelper;

public class JobSgltSc : MonoSingleton<JobSgltSc>, IController
{
    public GameObject EvtBtnGO;
    public Transform winBook;
    List<JobEvtBtnSc> evtBtnList = new List<JobEvtBtnSc>();
    public IPlayerBaseSystem PBS;
    public IWorkModel mWorkModel;
    public Dictionary<int, JobConfigSon> JobDicById = new Dictionary<int, JobConfigSon>();
    public Dictionary<int, EventCfgSon> EventCfgSonDic = new Dictionary<int, EventCfgSon>();
    ResLoader mResLoader = ResLoader.Allocate();
    public Dictionary<int, JobConfigSon> FirstIdsPerType = new Dictionary<int, JobConfigSon>();
    private void Awake()
    {
    }
    void Start()
    {
        initData();
        // The first tick comes after 1 s and then every 3 s; all per-tick amounts below are per 3
        // s.
        InvokeRepeating("repeatAction", 1f, 3f);
    }

    // 读取配置数据表格
    void initData()
    {
        PBS = this.GetSystem<IPlayerBaseSystem>();
        mWorkModel = this.GetModel<IWorkModel>();
        foreach (var item in MonoSingleton<LoadingGameConf>.Instance.GetJobConfigDict())
        {
            JobDicById.Add(item.Value.Job_ID, new JobConfigSon(item.Value));
            if (item.Value.Job_LV == 1)
            {
                // Level 1 jobs fill FirstIdsPerType, and JobPageSc trims it down to the types not
                // yet owned.
                FirstIdsPerType.Add(item.Value.Job_ID, new JobConfigSon(item.Value));
            }
        }
        foreach (var item in MonoSingleton<LoadingGameConf>.Instance.EventCfgDic)
        {
            EventCfgSonDic.Add(item.Value.Event_ID, new EventCfgSon(item.Value));
        }
        if (mWorkModel.JobExpDic.Keys.Count == 0)
        {
            // A fresh save gets the current job with zero experience, so the per-tick increment
            // finds its key.
            mWorkModel.JobExpDic[mWorkModel.NowWorkID.Value.ToString()] = 0;
            mWorkModel.SaveJobExpDic();
        }
        // 生成弹出泡泡
        EvtBtnGO = mResLoader.LoadSync<GameObject>("JobEvtBtn");
        EventManager.SendMessage(EventName.GetBookTrans);
        for (int i = 0; i < 3; i++)
        {
            var tmpEvt = GameObject.Instantiate(EvtBtnGO, winBook).GetComponent<JobEvtBtnSc>();
            tmpEvt.hide();
            evtBtnList.Add(tmpEvt);
        }
        foreach (var item in mWorkModel.JobEvtShowed)
        {
            // Each restored event takes a free button; getHideBtn returns null when all three are
            // in use.
            getHideBtn().show(EventCfgSonDic[item]);
        }
        // 隔天就重置 次数记录
        if (TheGameUtils.JumpDay(this.GetSystem<IPlayerBaseSystem>()))
        {
            mWorkModel.DailyJobEvtTimes.Value = 0;
        }
        // 离线收益
        string lastTime = this.GetSystem<IPlayerBaseSystem>().GetLastTime();
        if (lastTime != null)
        {
            // Both stamps are parsed as integers and subtracted. Gaps at or below MIN_OFFLINE_GAP
            // pay nothing, and longer gaps are capped at MAX_OFFLINE_GAP.
            int gapTime = int.Parse(Utils.TimeUtils.TimeHelper.ConvertDateTime(DateTime.Now)) - int.Parse(lastTime);
            if (gapTime > TheGameUtils.MIN_OFFLINE_GAP)
            {
                gapTime = Mathf.Min(gapTime, TheGameUtils.MAX_OFFLINE_GAP);
                // A gap of half of TOTAL_SEC_ONE_DAY_F earns half of Job_Salary, truncated to an
                // int.
                int money = (int)(JobDicById[mWorkModel.NowWorkID.Value].Job_Salary / TOTAL_SEC_ONE_DAY_F * gapTime);
                SomeUtils.WaitOneFrame(() =>
                {
                    ((JobOffLineWindow)MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.JobOffLineWindow)).InitData(money);
                });
            }
        }
        this.SendCommand<UpdateProfessionPhotoCommand>();
    }
    // 移除第一个解锁职业的显示
    public void TryToRemoveOneType(int id)
    {
        // Removes the first level-1 entry that shares the given job's Job_Desc. Returning right
        // after the removal stops the loop from continuing over the changed dictionary.
        foreach (var item in FirstIdsPerType)
        {
            if (item.Value.Job_Desc == JobDicById[id].Job_Desc)
            {
                FirstIdsPerType.Remove(item.Key);
                return;
            }
        }
    }
    // 定时进行的操作
    void repeatAction()
    {
        randomEvt();
        // 每秒产生的金币金钱
        int salaryPerSec = (int)(GetCurrPerSecTotalSalary * TheGameUtils.Work_Rate);
        this.GetSystem<IPlayerBaseSystem>().AddMoney(salaryPerSec);
        // 增加经验
        mWorkModel.JobExpDic[mWorkModel.NowWorkID.Value.ToString()]++;
        mWorkModel.SaveJobExpDic();
        checkJobLevelUp();
        JobPageSc.Ins?.UpdateView();
        JobLobbyBtnSc.Ins.AddSalary(salaryPerSec);
    }
    public float CurrJobSalaryPerSec
    {
        get
        {
            return JobDicById[mWorkModel.NowWorkID.Value].Job_Salary / TOTAL_SEC_ONE_DAY_F;
        }
    }
    int repeatI;
    void randomEvt()
    {
        if (TheGameUtils.PBS.GetLevel() < TheGameUtils.Event_Open_Level)
        {
            return;
        }
        // The counter advances on every tick that passes the level gate, even when the caps block
        // an event. It resets only when a roll happens, so there is at most one roll per
        // Random_Event_Rate ticks.
        repeatI++;
        if (mWorkModel.JobEvtShowed.Count >= TheGameUtils.Max_Event_Limit
         || mWorkModel.DailyJobEvtTimes.Value >= TheGameUtils.Daily_Event_Limit
         || repeatI < TheGameUtils.Random_Event_Rate
        )
        {
            return;
        }
        repeatI = 0;
        // RandomEvtDic holds the cumulative thresholds built in JobConfigSon. Ids that are already
        // showing, or unique ids already seen, are dropped, and that roll yields nothing.
        int resId = SomeUtils.GetRandomId(JobDicById[mWorkModel.NowWorkID.Value].RandomEvtDic);
        if (resId > 0 && mWorkModel.JobEvtShowed.IndexOf(resId) == -1 && mWorkModel.UniqueEvtIds.IndexOf(resId) == -1)
        {
            // The id is saved before a free button is looked for, so it is restored on the next
            // start even if no button is free now.
            mWorkModel.JobEvtShowed.Add(resId);
            mWorkModel.SaveJobEvtShowed();
            // 独特事件 记一下
            if (EventCfgSonDic[resId].Is_Unique == 1)
            {
                mWorkModel.UniqueEvtIds.Add(resId);
                mWorkModel.SaveUniqueEvtIds();
            }
            foreach (var item in evtBtnList)
            {
                if (item.IsHiding)
                {
                    item.show(EventCfgSonDic[resId]);
                    return;
                }
            }
        }
    }
    public void CloseEvt(int id)
    {
        int ind = mWorkModel.JobEvtShowed.IndexOf(id);
        // Precondition: id must be in JobEvtShowed, because IndexOf returns -1 otherwise.
        mWorkModel.JobEvtShowed.RemoveAt(ind);
        mWorkModel.SaveJobEvtShowed();
        foreach (var item in evtBtnList)
        {
            if (item.ecs.Event_ID == id)
            {
                item.hide();
                return;
            }
        }
    }
    JobEvtBtnSc getHideBtn()
    {
        foreach (var item in evtBtnList)
        {
            if (item.IsHiding)
            {
                return item;
            }
        }
        return null;
    }
    // 根据某个工作，时间单位的秒（s），求得这段时间产生的金币数值
    float getSalaryByTime(int deltaTime, int salary)
    {
        // 每秒的工作工资
        float perSecSalary = salary / TOTAL_SEC_ONE_DAY_F;
        return deltaTime * perSecSalary;
    }

    private void checkJobLevelUp()
    {
        var cfgData = JobDicById[mWorkModel.NowWorkID.Value];
        int nextJobId = cfgData.Next_ID;
        if (nextJobId == 0) // 如果没有下一级工作
        {
            // At the last level, experience is clamped to Job_Req_Exp, e.g. 130 becomes 100 when
            // the requirement is 100.
            mWorkModel.JobExpDic[mWorkModel.NowWorkID.Value.ToString()] = (GetExp(mWorkModel.NowWorkID.Value)) > cfgData.Job_Req_Exp ? cfgData.Job_Req_Exp : GetExp(mWorkModel.NowWorkID.Value);
            mWorkModel.SaveJobExpDic();
            return;
        }
        // 获取经验上线
        var nextData = JobDicById[nextJobId];
        int reqExp = nextData.Job_Req_Exp;
        if ((GetExp(mWorkModel.NowWorkID.Value)) >= reqExp)
        {
            // When the current job's experience reaches the next job's Job_Req_Exp, the current
            // key is renamed to the next id and keeps its value. For example, {"3":100} becomes
            // {"4":100}, and other owned jobs are left unchanged.
            mWorkModel.JobExpDic = mWorkModel.JobExpDic.ToDictionary(k => k.Key == mWorkModel.NowWorkID.Value.ToString() ? nextData.Job_ID.ToString() : k.Key, k => k.Value);
            mWorkModel.SaveJobExpDic();
            mWorkModel.NowWorkID.Value = nextData.Job_ID;
            // If the new job is the last level, its experience is set to exactly the requirement
            // just met.
            if (JobDicById[mWorkModel.NowWorkID.Value].Next_ID == 0)
            {
                mWorkModel.JobExpDic[mWorkModel.NowWorkID.Value.ToString()] = reqExp;
            }
            mWorkModel.SaveJobExpDic();
            JobLobbyBtnSc.Ins.UpdateView();
        }
    }
    public int GetExp(int ID)
    {
        return mWorkModel.JobExpDic[ID.ToString()];
    }

    public float GetCurrPerSecTotalSalary
    {
        get
        {
            return getSalaryByTime(1, JobDicById[mWorkModel.NowWorkID.Value].Job_Salary) + this.GetModel<IBuffModel>().GetBuffAddition(1001) / TOTAL_SEC_ONE_DAY_F;
        }
    }
    private void Update()
    {

    }
    public IArchitecture GetArchitecture()
    {
        return FindingLoveGame.FindingLoveGame.Interface;
    }
    // 工作spine文件地址
    public static readonly string SPINE_URL = "s";
}
