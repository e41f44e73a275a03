/*
 * Shows one main-task row with its star requirement, its reward icons and a button or finish mark
 * that depends on reward status. TaskId must be set before Start runs, since the setter loads the
 * config that Start and UpdateView read; MainTskPageSc sets it right after instantiating the cell.
 * rewardFun grants the rewards, records and saves the task id, then redraws the row as rewarded.
 */
using FindingLoveGame;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using YUtils;

/// <summary>
/// 主线任务cell
/// </summary>
public class MainTskCellSc : CommonUISc
{

    /// <summary>
    /// The status is chosen in priority order: an id already in the rewarded list is Rewarded even
    /// if enough flowers exist, otherwise CurrTotalFlowerNum at or above Star makes it RewardAble,
    /// for example 5 flowers against Star 5, and anything less is UnRewardAble.
    /// </summary>
    public int TaskId { set
        {
            cfg = TaskSlgtSc.Instance.MainTskCfgSons[value];
            if (this.GetModel<ITaskModel>().MainTskRewardedIds.IndexOf(cfg.Id) >= 0)
            {
                currStatus = RewardStatus.Rewarded;
            } else if(TaskSlgtSc.Instance.CurrTotalFlowerNum >= cfg.Star)
            {
                currStatus = RewardStatus.RewardAble;
            }else
            {
                currStatus = RewardStatus.UnRewardAble;
            }
        } }

    /// <summary>
    /// This default applies only until TaskId is set, which always overwrites it.
    /// </summary>
    [HideInInspector]
    public RewardStatus currStatus = RewardStatus.RewardAble;

    private MainTskCfgSon cfg;
    private Transform RewardBtn;
    private Transform FinshIcon;
    private Text DesTxt;
    private Image reImg;
    private Text reText;
    private Transform RewardList;
    private Transform RewardItem;
    /// <summary>
    /// Each cell owns its loader; OnDestroy returns it to the cache.
    /// </summary>
    private ResLoader mResLoader = ResLoader.Allocate();

    // Start is called before the first frame update
    private void Start()
    {
        RewardBtn = transform.Find("RewardBtn");
        FinshIcon = transform.Find("FinshIcon");
        DesTxt = transform.Find("DesTxt").GetComponent<Text>();
        DesTxt.text = $"收集{cfg.Star}颗";
        RewardList = transform.Find("RewardList");
        RewardItem = RewardList.Find("RewardItem");
        reImg = RewardBtn.GetComponentInChildren<Image>();
        reText = RewardBtn.GetComponentInChildren<Text>();
        int num = 0;

        // Existing children of RewardList are reused in order and the template is cloned only when
        // rewards outnumber them; with one child and three rewards, num 1 and num 2 each exceed
        // the last index and add a clone.
        foreach (var item in cfg.Rewards)
        {
            if (num > RewardList.childCount - 1)
            {
                Instantiate(RewardItem, RewardList);
            }
            Transform rTran = RewardList.GetChild(num);
            rTran.Find("IconImage").GetComponent<Image>().sprite = TheGameUtils.GetIconHtfxSpriteById(item.Key);
            rTran.GetComponentInChildren<Text>().text = $"x{item.Value}";
            num+= 1;
        }
        UpdateView();
    }

    public override void UpdateView()
    {
        base.UpdateView();
        // Clearing listeners first keeps repeated UpdateView calls from attaching rewardFun more
        // than once.
        RewardBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        // Both elements are hidden and each case shows only what it needs: the claim button, the
        // finish icon, or a button with no listener.
        RewardBtn.MyHide();
        FinshIcon.MyHide();
        string imgUrl = "";
        string strTxt = "";
        switch (currStatus)
        {
            case RewardStatus.RewardAble:
                RewardBtn.GetComponent<Button>().onClick.AddListener(rewardFun);
                imgUrl = "common_button8";
                strTxt = "可领取";
                reImg.sprite = mResLoader.LoadSync<Texture2D>("common", imgUrl).CreateSprite();
                reText.text = strTxt;
                RewardBtn.MyShow();
                break;
            case RewardStatus.Rewarded:
                FinshIcon.MyShow();
                break;
            case RewardStatus.UnRewardAble:
                imgUrl = "common_button13";
                strTxt = "未完成";
                reImg.sprite = mResLoader.LoadSync<Texture2D>("common", imgUrl).CreateSprite();
                reText.text = strTxt;
                RewardBtn.MyShow();
                break;
            default:
                return;
        }
    }

    private void rewardFun()
    {

        this.SendCommand(new PlaySoundCommand(SoundType.GetAwardSound));
        // The id is added and saved after the rewards are granted, and setting Rewarded before
        // UpdateView removes the claim listener.
        TaskSlgtSc.Instance.RewardFun(cfg.Rewards);
        this.GetModel<ITaskModel>().MainTskRewardedIds.Add(cfg.Id);
        this.GetModel<ITaskModel>().SaveMainTskRewardedIds();
        currStatus = RewardStatus.Rewarded;
        UpdateView();
    }

    private void OnDestroy()
    {
        mResLoader.Recycle2Cache();
        mResLoader = null;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public enum RewardStatus { RewardAble,UnRewardAble, Rewarded }
}
