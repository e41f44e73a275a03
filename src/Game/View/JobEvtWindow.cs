/*
 * Lobby popup for a single job event described by an EventCfgSon. InitData must run first: it
 * stores the event, fills in the title, text, reward amount, background and reward icon, and may
 * hide one of the two reward buttons according to AD_Support. Every button ends in closeEvtFun,
 * which grants the reward, tells JobSgltSc the event is closed and closes the window; the ad
 * button doubles the amount. Event IDs fall into the buckets 101–103, 104–113 and 114–118, which
 * choose the analytics points sent on claim and on disable.
 */
using FindingLoveGame;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using Story;

namespace Game.View
{
    public class JobEvtWindow : BaseWindow
    {
        private EventCfgSon ecs;
        private IPlayerBaseSystem mPlayerBaseSystem;

        public JobEvtWindow()
        {
            selfType = WindowType.JobEvtWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "JobEvtWin";
            animType = AnimType.Scale;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // ecs is dereferenced here, so InitData must have run before the window is disabled;
            // IDs outside 101–118 upload nothing.
            switch (ecs.Event_ID)
            {
                case 101:
                case 102:
                case 103:
                    this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_85");
                    break;
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 111:
                case 112:
                case 113:
                    this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_92");
                    break;
                case 114:
                case 115:
                case 116:
                case 117:
                case 118:
                    this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_82");
                    break;
            }
        }

        public void InitData(EventCfgSon _ecs)
        {
            var adBtnTF = transform.Find("Panel/WatchAdBtn");
            var rewardBtnTF = transform.Find("Panel/RewardBtn");
            ecs = _ecs;
            mPlayerBaseSystem = this.GetSystem<IPlayerBaseSystem>();
            var _title = transform.Find("Panel/Title").GetComponent<Text>();
            var _content = transform.Find("Panel/Box/Text").GetComponent<Text>();
            var _reward = transform.Find("Panel/RewardTxt").GetComponent<Text>();
            var bgImage = transform.Find("Panel/BgImg").GetComponent<Image>();
            _title.text = ecs.Event_Name;
            _content.text = ecs.Event_Desc;
            _reward.text = ecs.RewardNum.ToString();

            // resLoader loads the texture synchronously using job_bg and Bg_Icon, and the texture
            // is then wrapped in a sprite for the background image.
            var bgSprite = resLoader.LoadSync<Texture2D>("job_bg", _ecs.Bg_Icon).CreateSprite();
            bgImage.sprite = bgSprite;

            var sprite = TheGameUtils.GetIconHtfxSpriteById(ecs.RewardId);
            // When RewardId has no sprite, ItemIcon keeps whatever sprite the prefab had.
            if (sprite != null)
            {
                var image = transform.Find("Panel/ItemIcon").GetComponent<Image>();
                image.sprite = sprite;
            }

            // A value of 0 keeps only the reward button, moved to local x = 0 so it is centred,
            // and 2 does the same for the ad button; any other value leaves both buttons where the
            // prefab puts them. The dropped button is set to SomeUtils.OUT_VECT in world space,
            // while the centring uses localPosition.
            switch (ecs.AD_Support)
            {
                case 0:
                    adBtnTF.transform.position = SomeUtils.OUT_VECT;
                    var rewardPos = rewardBtnTF.localPosition;
                    rewardPos.x = 0;
                    rewardBtnTF.localPosition = rewardPos;
                    break;
                case 2:
                    rewardBtnTF.transform.position = SomeUtils.OUT_VECT;
                    var adPos = adBtnTF.localPosition;
                    adPos.x = 0;
                    adBtnTF.localPosition = adPos;
                    break;
            }
        }

        /// <summary>
        /// amount defaults to 0, which is what BackBtn passes: a money reward is then skipped by
        /// the amount &gt; 0 check, but a non-money RewardId still reaches AddGoods with 0. After
        /// the grant, JobSgltSc.CloseEvt receives the event ID and the window closes.
        /// </summary>
        private void closeEvtFun(int amount = 0)
        {
            if (ecs.RewardId == (int)TaskSlgtSc.RewardId.Money)
            {
                if (amount > 0)
                {
                    mPlayerBaseSystem.AddMoney(amount, true);
                }
            }
            else
            {
                this.GetSystem<IBagSystem>().AddGoods(ecs.RewardId, amount);
            }
            
            MonoSingleton<JobSgltSc>.Instance.CloseEvt(ecs.Event_ID);

            Close(false);
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();

            for (int i = 0; i < buttonList.Length; ++i)
            {
                var item = buttonList[i];

                switch (item.name)
                {
                    case "BackBtn":
                        item.onClick.AddListener(() => { closeEvtFun(); });
                        break;
                    case "WatchAdBtn":
                        item.onClick.AddListener(() =>
                        {
                            System.Action action = () => { adFun(); };

                            this.GetSystem<IADSystem>().ShowRewardVideoAd(action);
                        });
                        break;
                    case "RewardBtn":
                        item.onClick.AddListener(() =>
                        {
                            // A plain claim logs xqgame_87 only for events 101–103, then grants
                            // the base RewardNum.
                            if (ecs.Event_ID == 101 ||
                                ecs.Event_ID == 102 ||
                                ecs.Event_ID == 103)
                            {
                                this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_87");
                            }

                            closeEvtFun(ecs.RewardNum);
                            this.SendCommand(new PlaySoundCommand(SoundType.GetAwardSound));
                        });
                        break;
                }
            }
        }

        void adFun()
        {
            // The rewarded-video path grants twice RewardNum (for example, 50 becomes 100), then
            // plays the award sound and uploads the ad analytics point for the event's bucket.
            closeEvtFun(ecs.RewardNum * 2);
            this.SendCommand(new PlaySoundCommand(SoundType.GetAwardSound));
            switch (ecs.Event_ID)
            {
                case 101:
                case 102:
                case 103:
                    this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_86");
                    break;
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 111:
                case 112:
                case 113:
                    this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_92");
                    break;
                case 114:
                case 115:
                case 116:
                case 117:
                case 118:
                    this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_83");
                    break;
            }
        }
    }
}
