/*
 * Shows the result of a cleared story level: star count, a spinning effect and the reward cells,
 * and records the player's chapter progress. The caller uses SetData for all data work: it
 * advances the saved chapter index, moves on to the next chapter when the last part is cleared,
 * and sends a PassAddRewardCommand for each shown reward. The Next button runs NextLevelEvent, or
 * shows an ad when strength is below 1. Home closes the story windows and this one.
 */
using QFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using FindingLoveGame;
using Story;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    public class PassWindow : BaseWindow
    {
        /// <summary>
        /// Allocated per window instance and recycled in OnDisable.
        /// </summary>
        private ResLoader mResLoader = ResLoader.Allocate();
        /// <summary>
        /// Set by whoever opens the window; NextGate calls it only when strength allows, and the
        /// window closes just after.
        /// </summary>
        public Action NextLevelEvent;
        private Image _titleImage;
        private Transform _cells;
        private Transform _effect;
        private Button _nextGateBtn;
        private Transform _starNode;
        public PassWindow()
        {
            selfType = WindowType.PassWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "PassWindow";
        }

        protected override void Awake()
        {
            base.Awake();
            _titleImage = transform.Find("TitleBgImage/TitleImage").GetComponent<Image>();
            _cells = transform.Find("Reward/Cells");
            _nextGateBtn = transform.Find("NextBtn").GetComponent<Button>();
            _effect = transform.Find("Reward/Effect");
            _starNode = transform.Find("Reward/Star");
            // The win sound plays once, when the window is created.
            this.SendCommand<PlaySoundCommand>(new PlaySoundCommand(SoundType.WinSound));
        }


        protected override void OnEnable()
        {
            base.OnEnable();
            EffectExec();
            // Lets the guide system react to this window, passing its transform.
            MonoSingleton<GuideSgltSc>.Instance.SendMsg(GuideMsg.PassWinOpen, this.transform);
        }


        void EffectExec()
        {
            var newAngle = new Vector3(0f, 0f, -360f);

            // One full turn every 4 seconds, looped forever with a linear ease, until OnDisable
            // kills it.
            tw=_effect.DOLocalRotate(newAngle, 4f, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
        }

        private TweenerCore<Quaternion, Vector3, QuaternionOptions> tw;

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            foreach (var item in buttonList)
            {
                switch (item.name)
                {
                    case "HomeBtn":
                        item.onClick.AddListener(GoHome);
                        break;
                    case "NextBtn":
                        item.onClick.AddListener(NextGate);
                        break;
                }
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Stops the endless rotation started in OnEnable.
            tw.Kill();
            // The window is not resident: it is destroyed after this, so its loader goes back too.
            mResLoader.Recycle2Cache();
            mResLoader = null;
        }

        private void NextGate()
        {
            // Below 1 strength the window stays open and shows an interstitial ad instead of
            // moving on.
            if (this.GetSystem<IPlayerBaseSystem>().GetStrength() < 1)
            {
                Action offEvent = () =>
                {
                    this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true, null);
                };
                Action onEvent = () =>
                {
                    WindowManager.Instance.OpenWindow(WindowType.WatchAdWindow);
                };
                // The close callback shows the feed ad; the interstitial's own callback opens the
                // watch-ad window.
                RewardListener.CloseCallBack = offEvent;
                this.GetSystem<IADSystem2>().ShowInterstitialAd(onEvent);
           
            }
            else
            {
                if (NextLevelEvent != null)
                {
                    NextLevelEvent();
                }
                Close(false);
            }
        }

        private void GoHome()
        {
            // Sends the back-to-chapter command before closing the chat, chapter and level
            // windows, and this window last.
            this.SendCommand<BackChapterPageCommand>();
            WindowManager.Instance.CloseWindow(WindowType.ChatWindow);
            WindowManager.Instance.CloseWindow(WindowType.ChapterWindow);
            WindowManager.Instance.CloseWindow(WindowType.LevelWindow);
            Close(false);
        }

        public void SetData(Story.ChatExtendData data, bool isFirstPass, int flowersValue)
        {
            int stars = 0; //花的数量
            // Flower values map to stars: 3 or 4 give 2 stars, 1 gives 1, any other value, 0 and 2
            // included, gives 3.
            if (flowersValue == 3 || flowersValue == 4)
            {
                stars = 2;
            }
            else if (flowersValue == 1)
            {
                stars = 1;
            }
            else
            {
                stars = 3;
            }

            // All three stars are cleared first, so an earlier call leaves none lit; then the
            // first n are lit.
            _starNode.Find("1").GetChild(0).gameObject.SetActive(false);
            _starNode.Find("2").GetChild(0).gameObject.SetActive(false);
            _starNode.Find("3").GetChild(0).gameObject.SetActive(false);
            for (int i = 0; i < stars; i++)
            {
                _starNode.Find($"{i + 1}").GetChild(0).gameObject.SetActive(true);
            }
            // The part equals the chapter's group count only on its last level.
            if (data.Part == LoadingChapterConf.Instance.GroupConfigDictById[data.Belong].Count)
            {
                _titleImage.sprite = mResLoader.LoadSync<Texture2D>("guanqia", "guanqia_zi1").CreateSprite();
                // If this chapter's id is already in UnlockFbIds, the Next button is hidden.
                if (this.GetModel<IStoryModel>().UnlockFbIds != null && this.GetModel<IStoryModel>().UnlockFbIds.Contains(data.Belong))
                {
                    _nextGateBtn.gameObject.SetActive(false);
                }
                else
                {
                    //查找下一章节
                    int nextId = 0;
                    // Takes the first chapter in the dictionary's enumeration order that has a
                    // larger id and Plot_Fb of 1, so the order of that dictionary decides which
                    // chapter counts as next.
                    foreach (var kv in LoadingChapterConf.Instance.ChapterConfigDictById)
                    {
                        if (kv.Value.Id > data.Belong && kv.Value.Plot_Fb == 1)
                        {
                            nextId = kv.Value.Id;
                            break;
                        }
                    }
                    if (nextId == 0)
                    {
                        _nextGateBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        _nextGateBtn.transform.GetChild(0).GetComponent<Text>().text = "下一章节";
                        // If the next chapter needs a higher level, the button stays shown but
                        // disabled and no progress is saved.
                        if (LoadingChapterConf.Instance.ChapterConfigDictById[nextId].SceneValue >
                            this.GetSystem<IPlayerBaseSystem>().GetLevel())
                        {
                            _nextGateBtn.interactable = false;
                        }
                        else
                        {
                            // Otherwise the next chapter starts at index "1" and becomes the
                            // current chapter.
                            this.GetModel<IStoryModel>().SetOneChapterIndex(nextId.ToString(), "1");
                            this.GetModel<IStoryModel>().SetChapterIndex(nextId);
                        }
                    }
                }
            }
            else
            {
                // Not the last part: the saved index moves one part on, e.g. Part 3 saves "4".
                int value = data.Part + 1;
                this.GetModel<IStoryModel>().SetOneChapterIndex((data.Belong).ToString(), value.ToString());
            }

            List<int> cellItemIdList = new List<int>();
            cellItemIdList.Add(data.BasicItemId);
            //礼包第1个是关卡水滴
            int droplet_each = Convert.ToInt32(Math.Ceiling((MonoSingleton<JobSgltSc>.Instance.CurrJobSalaryPerSec + Math.Floor(this.GetModel<IBuffModel>().GetBuffAddition(1001) / 24f / 3600f)) * 720d));
            List<int> cellItemCountList = new List<int>();
            cellItemCountList.Add(droplet_each);
            // A first clear swaps in the full list: the basic item plus five numbered items, with
            // counts in the same order.
            if (isFirstPass)
            {
                cellItemIdList = new List<int>() { data.BasicItemId, data.ItemId1, data.ItemId2, data.ItemId3, data.ItemId4, data.ItemId5 };
                cellItemCountList = new List<int>() { droplet_each, data.ItemNum1, data.ItemNum2, data.ItemNum3, data.ItemNum4, data.ItemNum5 };
            }

            int index = 0;
            for (int i = 0; i < cellItemIdList.Count; i++)
            {
                int itemId = cellItemIdList[i];
                // Id 0 marks an empty slot and is skipped, so cells are filled in order without
                // gaps; the cell index only moves on for items that are shown.
                if (itemId == 0)
                {
                    continue;
                }
                Transform cell = _cells.GetChild(index);
                cell.gameObject.SetActive(true);
                Image image = cell.Find("Image").GetComponent<Image>();
                Text countText = cell.Find("CountText").GetComponent<Text>();
                // The indexer throws for an item id missing from the item config.
                var cfg = LoadingChapterConf.Instance.ItemConfigDictById[itemId];
                // The icon bundle depends on the type: 1 and 2/3 each have their own bundle, and 4
                // loads the common icon only for the money id. Any other type keeps the cell's
                // current sprite.
                if (cfg.Type == 1)
                {
                    image.sprite = mResLoader.LoadSync<Texture2D>("xiaowujian", cfg.Icon ?? "").CreateSprite();
                }
                if (cfg.Type == 3 || cfg.Type == 2)
                {
                    image.sprite = mResLoader.LoadSync<Texture2D>("suipian", cfg.Icon ?? "").CreateSprite();
                }
                if (cfg.Type == 4 && cfg.Id == (int)TaskSlgtSc.RewardId.Money)
                {
                    image.sprite = mResLoader.LoadSync<Texture2D>("common", "common_icon3").CreateSprite();
                }

                countText.text = $"+{cellItemCountList[i]}";
                // Every reward that is shown is also granted here, so calling SetData twice grants
                // it twice.
                AddReward(itemId, cellItemCountList[i], cfg.Type);
                index++;
            }
        }

        public void AddReward(int itemId, int count, int rewardType)
        {
            this.SendCommand<PassAddRewardCommand>(new PassAddRewardCommand(rewardType, itemId, count));
        }
    }
}
