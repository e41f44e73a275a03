/*
 * Shows the current normal task in a lobby window: its description, progress, reward icons and
 * either an in-progress label or a claim button. OnEnable rebuilds the reward row, with slot 0
 * always the gold amount computed from the job salary, and then calls UpdateView for the progress
 * part. The static Ins points at the window only while it is enabled, so other code can call
 * UpdateView on the open window. Claiming runs TaskSlgtSc.RewardTask and closes the window.
 */
using System.Linq;
using Common;
using FindingLoveGame;
using Google.Protobuf.Collections;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using YUtils;

namespace Game.View
{
    public class NormalTskWin : BaseWindow
    {
        /// <summary>
        /// Set in OnEnable and cleared in OnDisable, so it is null whenever the window is not
        /// showing.
        /// </summary>
        public static NormalTskWin Ins;
        private Transform FinishIcon;
        private Transform RewardList;
        private Transform RewardItem;
        private Transform DoingTxt;
        private Transform RewardBtn;
        public NormalTskWin()
        {
            this.selfType = WindowType.NormalTskWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "NormalTaskWin";
            animType = AnimType.Scale;
        }
        protected override void Awake()
        {
            base.Awake();
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_11", false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            this.SendCommand<PlaySoundCommand>(new PlaySoundCommand(SoundType.ClickSound));
            Ins = this;
            FinishIcon = transform.Find("Panel/FinishIcon");
            DoingTxt = transform.Find("Panel/DoingTxt");
            RewardBtn = transform.Find("Panel/RewardBtn");
            RewardList = transform.Find("Panel/RewardList");
            RewardItem = RewardList.Find("RewardItem");
            // The in-progress label takes the claim button's spot, so UpdateView can swap the two
            // in one place.
            DoingTxt.localPosition = RewardBtn.localPosition;
            // Must run first: it fills child 0 and writes the gold amount into the config's
            // Rewards, which the loop below then skips.
            addSpecialGold();
            // Starts at 1 because child 0 is the gold slot; each other reward takes the next child
            // in order.
            int index = 1;
            foreach (var item in MonoSingleton<TaskSlgtSc>.Instance.CurrNormalCfg.Rewards)
            {
                // Item 10000 is the gold reward already shown by addSpecialGold.
                if (item.Key == (int)TaskSlgtSc.RewardId.Money) continue;
                // Clones the RewardItem template when the rewards outnumber the existing slots,
                // e.g. three non-gold rewards with only two children (gold plus template) add two
                // clones.
                if (index > RewardList.childCount - 1)
                {
                    GameObject.Instantiate(RewardItem, RewardList);
                }
                Transform t = RewardList.GetChild(index);
                t.GetComponentInChildren<Image>().sprite = TheGameUtils.GetIconHtfxSpriteById(item.Key);
                t.GetComponentInChildren<Text>().text = item.Value.ToString();
                index++;
            }
            UpdateView();
        }
        private void addSpecialGold()
        {
            Transform first = RewardList.GetChild(0);
            first.GetComponentInChildren<Image>().sprite = TheGameUtils.GetIconHtfxSpriteById((int)TaskSlgtSc.RewardId.Money);
            // Only the buff term is divided by the day length, then the sum is scaled and
            // truncated, e.g. salary 2/s, buff 0, GoldFactor 100 gives 200.
            int gold = (int)((MonoSingleton<JobSgltSc>.Instance.CurrJobSalaryPerSec + this.GetModel<IBuffModel>().GetBuffAddition(1001) / SomeUtils.TOTAL_SEC_ONE_DAY_F) * MonoSingleton<TaskSlgtSc>.Instance.CurrNormalCfg.GoldFactor);
            // Overwrites or adds the gold entry in the shared config, so the value that is shown
            // is also what the config holds when the task is claimed.
            MonoSingleton<TaskSlgtSc>.Instance.CurrNormalCfg.Rewards[(int)TaskSlgtSc.RewardId.Money] = gold;

            first.GetComponentInChildren<Text>().text = gold.ToString();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            Ins = null;
        }

        public void UpdateView()
        {
            // Reads the first task entry only; First throws if NormalTskDic is empty.
            var pair = this.GetModel<ITaskModel>().NormalTskDic.First();
            var curr = pair.Value;
            var total = MonoSingleton<TaskSlgtSc>.Instance.CurrNormalCfg.ConditionNum;
            this.transform.Find("Panel/DesTxt").GetComponent<Text>().text = MonoSingleton<TaskSlgtSc>.Instance.CurrNormalCfg.Desc;
            this.transform.Find("Panel/progessTxt").GetComponent<Text>().text = $"{curr}/{total}";
            // Float division, e.g. 3 of 10 gives 0.3.
            this.transform.Find("Panel/Slider").GetComponent<Slider>().value = (float)curr / total;
            // Below the target the finish icon is shrunk to nothing and the label replaces the
            // button; at or above it the reverse.
            if (curr < total)
            {
                FinishIcon.localScale = Vector3.zero;

                DoingTxt.MyShow();
                RewardBtn.MyHide();
            }
            else
            {
                FinishIcon.localScale = Vector3.one;

                DoingTxt.MyHide();
                RewardBtn.MyShow();
            }

        }
        public void InitData()
        {

        }
        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            foreach (var item in buttonList)
            {
                switch (item.name)
                {
                    case "BackBtn":
                        item.onClick.AddListener(() =>
                        {
                            Close(false);
                        });
                        break;
                    case "RewardBtn":
                        item.onClick.AddListener(() =>
                        {
                            // Uploads the point before RewardTask runs, then closes the window.
                            this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_2", true);
                            MonoSingleton<TaskSlgtSc>.Instance.RewardTask();
                            Close(false);
                        });
                        break;
                }
            }
        }
    }
}
