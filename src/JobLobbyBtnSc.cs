/*
 * Lobby button that shows the current job's name, level, salary and a Spine character. Start
 * replaces the placeholder under SpineAni with a prefab chosen by job name. UpdateView refreshes
 * the labels and swaps the character only when the job name differs from the one last shown, which
 * preWorkId tracks. JobSgltSc calls UpdateView after a level-up and calls AddSalary on every
 * income tick, which floats a gain label.
 */
using System;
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
using Common.EventManager;
using Game.View;
using Base;
using static SomeUtils;
using static Utils.TimeUtils.TimeHelper;
using Spine.Unity;
using DG.Tweening;

public class JobLobbyBtnSc : CommonIns<JobLobbyBtnSc>, IController
{
    Text AniTxt;
    private Transform SpineAni;
    GameObject currAni;
    SkeletonGraphic currSG;
    int preWorkId;
    private void Start()
    {
        AniTxt = transform.Find("AniTxt").GetComponent<Text>();
        SpineAni = transform.Find("SpineAni");
        // The scene's placeholder spine object is destroyed, so only prefabs loaded by changeSpine
        // remain.
        clearSpine(SpineAni.gameObject);
        preWorkId = this.GetModel<IWorkModel>().NowWorkID.Value;
        changeSpine(MonoSingleton<JobSgltSc>.Instance.JobDicById[preWorkId].Job_Desc);
        AniTxt.DOFade(0f, 0f);
        UpdateView();
    }
    // 清理掉旧的
    void clearSpine(GameObject go)
    {
        currSG = null;
        go.GetComponent<SkeletonGraphic>().Clear();
        Destroy(go.GetComponent<SkeletonGraphic>());
        Destroy(go);
    }
    //切换spine动画
    void changeSpine(string name)
    {
        // A name that is not listed leaves spineId at 0, so SPINE_URL followed by 0 is loaded.
        int spineId = 0;
        switch (name)
        {
            case "自由职业":
                spineId = 1;
                break;
            case "街头艺人":
                spineId = 2;
                break;
            case "街头跑腿":
                spineId = 3;
                break;
            case "酒吧驻场":
                spineId = 4;
                break;
            case "工厂工人":
                spineId = 5;
                break;
            case "直播艺人":
                spineId = 6;
                break;
            case "职场文员":
                spineId = 7;
                break;
            case "IT精英":
                spineId = 8;
                break;
            case "霸道总裁":
                spineId = 9;
                break;
            case "当红巨星":
                spineId = 10;
                break;
            case "网络红人":
                spineId = 11;
                break;
        }
        GameObject resGO = mResLoader.LoadSync<GameObject>(JobSgltSc.SPINE_URL + spineId);
        currAni = Instantiate(resGO, transform);
        // Moving the label to the last sibling draws it on top of the newly added character.
        AniTxt.transform.SetSiblingIndex(transform.childCount - 1);
        currSG = currAni.GetComponent<SkeletonGraphic>();
        // Each animation plays once, and the Complete handler picks the next one at random.
        // Playback therefore keeps going for as long as the character exists.
        currSG.AnimationState.Complete += (e) =>
        {
            spineComplete();
        };
        randomPlayAni();
        // Recording the shown job lets UpdateView skip the swap when a level-up keeps the same
        // Job_Desc.
        preWorkId = this.GetModel<IWorkModel>().NowWorkID.Value;
    }
    static string[] ANI_NAMES = new string[3] { "idle", "idle2", "idle3" };
    void spineComplete()
    {
        randomPlayAni();
    }
    void randomPlayAni()
    {
        // Random.Range with int bounds excludes 3, so indices 0–2 cover all three names.
        string aniName = ANI_NAMES[UnityEngine.Random.Range(0, 3)];
        currSG.AnimationState.SetAnimation(0, aniName, false);
    }
    public void UpdateView()
    {
        JobConfigSon jobCfg = MonoSingleton<JobSgltSc>.Instance.JobDicById[this.GetModel<IWorkModel>().NowWorkID.Value];
        transform.Find("NameTxt").GetComponent<Text>().text = jobCfg.Job_Desc;
        transform.Find("LvlTxt").GetComponent<Text>().text = $"Lv.{jobCfg.Job_LV}";
        transform.Find("SalaryTxt").GetComponent<Text>().text = $"{jobCfg.Job_Salary}/小时";
        // Example: a move to the next level with the same Job_Desc only updates the texts, while a
        // different Job_Desc destroys currAni and loads a new character.
        if (MonoSingleton<JobSgltSc>.Instance.JobDicById[preWorkId].Job_Desc != jobCfg.Job_Desc)
        {
            clearSpine(currAni);
            changeSpine(jobCfg.Job_Desc);
        }
    }
    public void AddSalary(int money)
    {
        AniTxt.text = $"金币+{money}\n工作经验+1";
        // The label restarts at the local origin, rises 65 units over 1.5 s and fades over 0.5 s.
        // That is 2 s in total, which ends before JobSgltSc's next 3 s tick.
        AniTxt.transform.localPosition = default;
        AniTxt.DOFade(1f, 0f);
        DG.Tweening.Sequence s = DG.Tweening.DOTween.Sequence();
        var t1 = AniTxt.transform.DOLocalMoveY(AniTxt.transform.localPosition.y + 65, 1.5f);
        var t2 = AniTxt.DOFade(0f, 0.5f);
        s.Append(t1);
        s.Append(t2);
    }
    ResLoader mResLoader = ResLoader.Allocate();
    private void OnDestroy()
    {
        mResLoader.Recycle2Cache();
        mResLoader = null;
    }

    private void Update()
    {

    }

    public IArchitecture GetArchitecture()
    {
        return FindingLoveGame.FindingLoveGame.Interface;
    }

}
