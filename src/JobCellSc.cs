/*
 * Shows one job from JobSgltSc, looked up by WorkId: its name, salary per day, level, icon and
 * experience toward the next level. Start finds the child widgets by name and draws once, and
 * UpdateView can be called again to redraw. Clicking a cell makes it JobPageSc's current cell, and
 * ConfirmChange commits it as the player's job.
 */
using Common;
using Common.EventManager;
using FindingLoveGame;
using Game.View;
using QFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JobCellSc : AbstractFindLoveGameController,IPointerClickHandler
{
    public int WorkId;
    private ResLoader mResLoader = ResLoader.Allocate();
    
    private JobConfig jobConfig;
    private Slider slider;
    private Text progressTxt;
    private Transform chooseImg;
    private Text jobName;
    private Text salary;
    private Text level;
    private Image IconImg;
    private Sprite iconSprite;

// Use this for initialization
    private void Start()
    {
        init();
    }

    void init()
    {
        jobConfig = MonoSingleton<JobSgltSc>.Instance.JobDicById[WorkId];
        // Children are matched by exact name, including the spellings level and progessTxt; a
        // missing child leaves its field null for UpdateView.
        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "JobName":
                    jobName = child.GetComponent<Text>();
                    break;
                case "Salary":
                    salary = child.GetComponent<Text>();
                    break;
                case "level":
                    level = child.GetComponent<Text>();
                    break;
                case "progessTxt":
                    progressTxt = child.GetComponent<Text>();
                    break;
                case "Slider":
                    slider = child.GetComponent<Slider>();
                    break;
                case "chooseImg":
                    chooseImg = child;
                    // The highlight stays active and is hidden by scale zero, so UpdateView only
                    // toggles its scale.
                    chooseImg.gameObject.SetActive(true);
                    chooseImg.localScale = Vector3.zero;
                    break;
                case "IconImg":
                    IconImg = child.GetComponent<Image>();
                    break;
            }
        }

        UpdateView();
    }

    public void UpdateView()
    {
        jobConfig = MonoSingleton<JobSgltSc>.Instance.JobDicById[WorkId];
        // Progress is measured against the next job's required experience, e.g. 30 experience
        // against 120 required shows 30/120 with the slider at 0.25; the last job (Next_ID 0)
        // shows its own requirement and a full slider.
        if (jobConfig.Next_ID != 0)
        {
            var nextJobConfig = MonoSingleton<JobSgltSc>.Instance.JobDicById[jobConfig.Next_ID];
            progressTxt.text = $"{MonoSingleton<JobSgltSc>.Instance.GetExp(WorkId)}/{nextJobConfig.Job_Req_Exp}";
            slider.value = (float) MonoSingleton<JobSgltSc>.Instance.GetExp(WorkId) / nextJobConfig.Job_Req_Exp;
        }
        else
        {
            progressTxt.text = $"{MonoSingleton<JobSgltSc>.Instance.GetExp(WorkId)}/{jobConfig.Job_Req_Exp}";
            slider.value = 1f;
        }

        // The icon texture is loaded from jobbigicon by a name built from the job description, and
        // a new sprite is made on each redraw.
        var sprite = mResLoader.LoadSync<Texture2D>("jobbigicon", "工作图标"+jobConfig.Job_Desc). CreateSprite();
        IconImg.sprite = sprite;
        // The sprite made on the previous call goes, so redraws do not pile them up.
        if (iconSprite) Destroy(iconSprite);
        iconSprite = sprite;
        jobName.text = jobConfig.Job_Desc;
        salary.text = $"{jobConfig.Job_Salary}/天";
        level.text = $"Lv.{jobConfig.Job_LV}";
        // Only the cell that JobPageSc holds as current shows its highlight.
        if (this == JobPageSc.Ins.CurCellSc)
        {
            chooseImg.localScale = Vector3.one;
        }
        else
        {
            chooseImg.localScale = Vector3.zero;
        }
    }

    private void Update()
    {
    }

    void OnDestroy()
    {
        mResLoader.Recycle2Cache();
        mResLoader = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        JobPageSc.Ins.CurCellSc = this;
        JobPageSc.Ins.ChangeJob();
    }
    public void ConfirmChange()
    {
        // Sets the player's work id, then redraws through ChangeJob and updates the profession
        // photo.
        this.GetModel<IWorkModel>().NowWorkID.Value = WorkId;
        JobPageSc.Ins.ChangeJob();
        this.SendCommand<UpdateProfessionPhotoCommand>();
    }
}
