/*
 * Grey placeholder for a job type that is not yet owned. WorkId must be set before Start runs,
 * since Start uses it to show the job's icon, name and current versus required IQ and EQ. Each
 * requirement row appears only when that requirement is needed, and a single shown row is moved
 * midway between the two row positions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QFramework;
using FindingLoveGame;
using Game.View;
using Base;
using static SomeUtils;
using static Utils.TimeUtils.TimeHelper;
using static TheGameUtils;
using DG.Tweening;
using Common.EventManager;
// 素质不够的 灰色占位图
public class JobUnlockCellSc : MonoBehaviour
{

    public int WorkId;
    Text IQText;
    Text EQText;
    Transform IQTrans;
    Transform EQTrans;
    Text JobName;
    ResLoader mResLoader = ResLoader.Allocate();
    private void OnDestroy()
    {
        mResLoader.Recycle2Cache();
        mResLoader = null;
    }

    private void Start()
    {
        IQTrans = transform.Find("IQ");
        EQTrans = transform.Find("EQ");
        JobName = transform.Find("JobName").GetComponent<Text>();
        IQText = IQTrans.Find("IQText").GetComponent<Text>();
        EQText = EQTrans.Find("EQText").GetComponent<Text>();
        // Both rows start at scale zero and are revealed only when their requirement is above
        // zero.
        IQTrans.localScale = Vector3.zero;
        EQTrans.localScale = Vector3.zero;

        var configData = MonoSingleton<JobSgltSc>.Instance.JobDicById[WorkId];

        // 图标
        transform.Find("IconImg").GetComponent<Image>().sprite = mResLoader.LoadSync<Texture2D>("jobbigicon", "工作图标" + configData.Job_Desc).CreateSprite();
        // 解锁条件
        Transform unlockTrans = null;
        if (configData.IQNeed > 0)
        {
            IQTrans.localScale = Vector3.one;
            IQText.text = $"{MonoSingleton<JobSgltSc>.Instance.PBS.GetIq()}/{configData.IQNeed}";
            unlockTrans = IQTrans;
        }
        if (configData.EQNeed > 0)
        {
            EQTrans.localScale = Vector3.one;
            EQText.text = $"{MonoSingleton<JobSgltSc>.Instance.PBS.GetEq()}/{configData.EQNeed}";
            // When both requirements show, unlockTrans becomes null and neither row moves; when
            // only one shows, that row is centred.
            unlockTrans = unlockTrans ? null : EQTrans;
        }
        if (unlockTrans)
        {
            var lp = unlockTrans.localPosition;
            // Example: rows at y 20 and -20 put a single row at 0.
            lp.y = (EQTrans.localPosition.y + IQTrans.localPosition.y) / 2;
            unlockTrans.localPosition = lp;
        }
        JobName.text = configData.Job_Desc;
    }



    private void Update()
    {

    }

}
