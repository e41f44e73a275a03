/*
 * Builds the job list page once in Start. It first grants entry jobs whose EQ and IQ requirements
 * the player now meets. It then creates one cell per owned job in JobExpDic and one grey unlock
 * cell per job type not yet owned. The static Ins lets JobSgltSc refresh the page on each tick
 * while the page exists. UpdateView rebinds the cells to the JobExpDic keys, because a level-up
 * renames the current job's key.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QFramework;
using FindingLoveGame;
using YUtils;
using Common;
using Common.EventManager;
using Game.View;
using Base;
using static SomeUtils;
using static Utils.TimeUtils.TimeHelper;

public class JobPageSc : AbstractFindLoveGameController
{
    [SerializeField]
    GameObject jobCellPre;
    [SerializeField]
    GameObject jobCellContainerPre;
    [SerializeField]
    GameObject middleGO;
    [SerializeField]
    GameObject jobUnlockCell;
    [SerializeField]
    RectTransform content;
    public static JobPageSc Ins;
    IWorkModel mWorkModel;


    private void Awake()
    {
        Ins = this;
        mWorkModel = this.GetModel<IWorkModel>();
    }
    private void OnDestroy()
    {
        Ins = null;
    }
    private void Start()
    {
        initPanel();
    }
    private void OnEnable()
    {

    }
    List<JobCellSc> jobCList = new List<JobCellSc>();


    // 生成职业二级界面
    private void initPanel()
    {
        foreach (var item in MonoSingleton<JobSgltSc>.Instance.JobDicById)
        {
            var jobCfg = item.Value;
            // Only jobs that need no experience are entry points of a type. A type is granted only
            // once, because checkTypeOpened looks for any owned job with the same Job_Desc.
            if (item.Value.Job_Req_Exp == 0)
            {
                if (jobCfg.EQNeed <= MonoSingleton<JobSgltSc>.Instance.PBS.GetEq() && jobCfg.IQNeed <= MonoSingleton<JobSgltSc>.Instance.PBS.GetIq() && !checkTypeOpened(jobCfg.Job_Desc))
                {
                    // Add throws on a duplicate key; the Job_Desc check keeps an already owned
                    // type from being added again.
                    mWorkModel.JobExpDic.Add(jobCfg.Job_ID.ToString(), 0);
                    mWorkModel.SaveJobExpDic();
                    MonoSingleton<CommonUI>.Instance.ShowBannerTips(jobCfg.Job_Desc + "职业已解锁");
                }
            }
        }
        int ind = 0;
        foreach (var item in mWorkModel.JobExpDic)
        {
            // 每个cell一个容器
            GameObject container = GameObject.Instantiate(jobCellContainerPre, content);
            GameObject cell = GameObject.Instantiate(jobCellPre, container.transform);
            var cellSc = cell.GetComponent<JobCellSc>();
            // Removing the owned type from FirstIdsPerType leaves only unowned types for the
            // unlock cells built below.
            MonoSingleton<JobSgltSc>.Instance.TryToRemoveOneType(int.Parse(item.Key));
            cellSc.WorkId = int.Parse(item.Key);
            jobCList.Add(cellSc);
            if (cellSc.WorkId == this.GetModel<IWorkModel>().NowWorkID.Value)
            {
                CurCellSc = cellSc;
            }
            // After the first cell, an empty container is added and the first cell is shifted
            // right by half its width plus 10, e.g. 110 units for a width of 200.
            if (ind == 0)
            {
                GameObject.Instantiate(jobCellContainerPre, content);
                var firstRect = jobCList[0].GetComponent<RectTransform>();
                var v3 = firstRect.localPosition;
                v3.x += firstRect.sizeDelta.x / 2f + 10;
                firstRect.localPosition = v3;
            }
            ind++;
        }
        foreach (var item in MonoSingleton<JobSgltSc>.Instance.FirstIdsPerType)
        {
            var go = GameObject.Instantiate(jobUnlockCell, content);
            var sc = go.GetComponent<JobUnlockCellSc>();
            sc.WorkId = item.Key;
        }
    }

    //检查是否类型是否已开
    private bool checkTypeOpened(string type)
    {
        foreach (var item in mWorkModel.JobExpDic)
        {
            if (MonoSingleton<JobSgltSc>.Instance.JobDicById[int.Parse(item.Key)].Job_Desc == type)
            {
                return true;
            }
        }
        return false;
    }
    public JobCellSc CurCellSc;

    public void ChangeJob()
    {
        foreach (var item in jobCList)
        {
            item.UpdateView();
        }
    }
    public void UpdateView()
    {
        // Cells are matched to keys by position, so this relies on jobCList and the keys having
        // the same order and count.
        var keys = mWorkModel.JobExpDic.ConvertKeysToList();
        int i = 0;
        foreach (var item in jobCList)
        {
            item.WorkId = int.Parse(keys[i]);
            item.UpdateView();
            i++;
        }
    }
    private void Update()
    {

    }






}
