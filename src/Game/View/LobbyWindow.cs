/*
 * Main lobby screen that caches its UI parts in Awake and wires each button by its name. It keeps
 * gold, IQ, EQ, level, the experience bar, profession icons and collection red points in step with
 * the player model, through listeners added in OnAddListener and removed in OnRemoveListener.
 * OnEnable reads the current values once and rebuilds the normal-furniture list, since the
 * listeners react only to changes. A level change does more: it unlocks normal furniture suites,
 * shows the hang button at its open level and renames the scene. Some buttons open other windows,
 * a few behind an interstitial ad, and debug buttons add gold, experience or strength.
 */
using Base;
using Common;
using static Common.Constant;
using Common.EventManager;
using DG.Tweening;
using FindingLoveGame;
using Hall;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using YUtils;
using static Utils.YAssetUtils;

namespace Game.View
{
    public class LobbyWindow : BaseWindow
    {
        private Text _goldCount;
        /// <summary>
        /// Distance in local units that the top and bottom bars are offset before they slide back
        /// in onFullScrClose; ANI_TIME is the slide length in seconds.
        /// </summary>
        private static  int ANI_DIS = 200;
        private static  float ANI_TIME = 0.8f;
        private Text _iq;
        private Text _eq;
        private Text _progressText;
        private Text _sceneLvText;
        private Text scenesName;
        private Transform _normalFurnitureCell;
        private Transform _normalFurnitureContent;
        private Image _progressImage;
        private Image _profession;
        private Image _headIcon;
        private Image _professionName;

        private Transform bookTrans;
        private GameObject _npcRedPoint;
        private GameObject _specialFurnitureRedPoint;
        private GameObject _smallFurnitureRedPoint;
        private Transform topTf, bottomTf;


        private IBagSystem mBagSystem;
        private IPlayerBaseSystem mPlayerBaseSystem;
        private IPlayerBaseModel mPlayerBaseModel;
        private IWorkModel mWorkModel;

        private Transform mHangBtn;
        /// <summary>
        /// Level recorded when the hang button was last shown. It starts at 0, so the first level
        /// at or above the open level shows the button, and later level-ups skip the show.
        /// </summary>
        private int preLvlNum;


        public LobbyWindow()
        {
            selfType = WindowType.LobbyWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "LobbyWindow";
        }

        protected override void Awake()
        {
            base.Awake();
            // Reports a tracking event once per window instance, when it is first created.
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_2", false);
            mBagSystem = this.GetSystem<IBagSystem>();
            mPlayerBaseSystem = this.GetSystem<IPlayerBaseSystem>();
            mPlayerBaseModel = this.GetModel<IPlayerBaseModel>();
            mWorkModel = this.GetModel<IWorkModel>();

            // Most parts live under SafeArea, but the furniture list, the bottom bar and the
            // quick-game profession icon are looked up from the window root.
            var safe = transform.Find("SafeArea");
            _goldCount = safe.Find("Top/Gold/GoldText").GetComponent<Text>();
            _iq = safe.Find("Top/IQ/IQText").GetComponent<Text>();
            _eq = safe.Find("Top/EQ/EQText").GetComponent<Text>();
            _normalFurnitureCell = transform.Find("Bottom/NormalFurniture/Viewport/Content/NormalFurnitureCell");
            _normalFurnitureContent = transform.Find("Bottom/NormalFurniture/Viewport/Content");
            _progressImage = safe.Find("Top/SceneLevel/Progress").GetComponent<Image>();
            _progressText = safe.Find("Top/SceneLevel/Progress/ProgressText").GetComponent<Text>();
            _sceneLvText = safe.Find("Top/SceneLevel/Progress/SceneLvText").GetComponent<Text>();
            _profession = transform.Find("Bottom/RightBox/QuickGameBtn/Profession").GetComponent<Image>();
            _professionName = safe.Find("Top/Icon/ProfessionImage/Image").GetComponent<Image>();
            _headIcon = safe.Find("Top/Icon/Mask/ic").GetComponent<Image>();

            _npcRedPoint = safe.Find("Book/NpcBtn/RedPoint").gameObject;
            _specialFurnitureRedPoint = safe.Find("Book/SpecialFurnitureBtn/RedPoint").gameObject;
            _smallFurnitureRedPoint = safe.Find("Book/SmallFurnitureBtn/RedPoint").gameObject;
            scenesName = safe.Find("Top/Gold/Text").GetComponent<Text>();
            topTf = safe.Find("Top");
            bottomTf = transform.Find("Bottom");
            bookTrans = safe.Find("Book");

            mHangBtn = safe.Find("HangBtn");
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            // Buttons are matched by GameObject name. A name not listed gets no listener, and
            // buttons sharing a name each get the same handler.
            for (var i = 0; i < buttonList.Length; i++)
            {
                var btn = buttonList[i];

                switch (buttonList[i].name)
                {
                    case "NpcBtn":
                        btn.onClick.AddListener(() =>
                        {
                            MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.NpcCollectionWindow);
                            // Opening the collection windows and the settings window also asks the
                            // ad system to show the banner ad.
                            this.GetSystem<IADSystem>().ShowBannerAdForVisibility(true);
                        });
                        break;
                    case "SpecialFurnitureBtn":
                        btn.onClick.AddListener(() =>
                        {
                            MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.SpecialFurnitureCollectionWindow);
                            this.GetSystem<IADSystem>().ShowBannerAdForVisibility(true);
                        });
                        break;
                    case "SmallFurnitureBtn":
                        btn.onClick.AddListener(() =>
                        {
                            MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.SmallFurnitureCollectionWindow);
                            this.GetSystem<IADSystem>().ShowBannerAdForVisibility(true);
                        });
                        break;
                    case "QuickGameBtn":
                        btn.onClick.AddListener(QuickGame);
                        break;
                    case "ChooseLevelBtn":
                        btn.onClick.AddListener(() =>
                        {
                            MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.ChapterWindow);
                        });
                        break;
                    case "SettingBtn":
                        btn.onClick.AddListener(() =>
                        {
                            MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.SettingWindow);
                            this.GetSystem<IADSystem>().ShowBannerAdForVisibility(true);
                        });
                        break;
                    case "HangBtn":
                        btn.onClick.AddListener(() =>
                        {
                            System.Action close = () =>
                            {
                                this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true, null);
                            };
                            System.Action _action = () =>
                            {
                                Log.I("willshow event, hangwindow open");
                                MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.HangWindow);
                            };
                            // The close callback is stored before the interstitial is requested.
                            // The action passed to the ad opens the hang window, and the close
                            // callback shows the feed ad.
                            RewardListener.CloseCallBack = close;
                            this.GetSystem<IADSystem2>().ShowInterstitialAd(_action);
                        });
                        break;
                    case "DebugAddExpBtn":
                        btn.onClick.AddListener(HandleAddExp);
                        break;
                    case "DebugAddGoldBtn":
                        btn.onClick.AddListener(HandleAddGold);
                        break;
                    case "DebugCutStren":
                        // Debug only: passes 10 to the strength singleton's changeStrenNum.
                        btn.onClick.AddListener(() => { MonoSingleton<StrengthGOSc>.Instance.changeStrenNum(10); });
                        break;
                    case "JobLobbyBtn":
                        btn.onClick.AddListener(() =>
                         {
                             MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.JobWindow);
                         });
                        break;
                }
            }
        }

        protected override void OnAddListener()
        {
            base.OnAddListener();
            // Each model value gets a handler that updates its label, and OnRemoveListener must
            // undo these with the same method references.
            mPlayerBaseModel.Experience.Register(HandleUpdateExp);
            mPlayerBaseModel.Level.Register(HandleUpdateLevel);
            mPlayerBaseModel.Money.Register(HandleUpdateGold);
            mPlayerBaseModel.Iq.Register(HandleUpdateIq);
            mPlayerBaseModel.Eq.Register(HandleUpdateEq);
            this.RegisterEvent<UpdateBookRedPointEvent>(HandleBookRedStatus);
            this.RegisterEvent<UpdateProfessionPhotoEvent>(HandleUpdateProfessionIcon);

            // This lambda has no named reference, so OnRemoveListener does not remove it; it stays
            // until the window's GameObject is destroyed. The coin effect flies from the window
            // root to the gold label, with 10 and 0.5 passed to CurrencyCollect.
            this.RegisterEvent<CurrencyCollectEvent>(e =>
            {
                var collectFrom = transform;
                MonoSingleton<CommonUI>.Instance.CurrencyCollect(collectFrom, _goldCount.transform, 10, 0.5f);
            }).UnRegisterWhenGameObjectDestroyed(transform.gameObject);
            // EventManager listeners for the book-transform request and the full-screen close,
            // removed by event name in OnRemoveListener.
            EventManager.AddListener(EventName.GetBookTrans, handlerGetBookTrans);
            EventManager.AddListener(EventName.OnFullScrUIClose, onFullScrClose);

        }

        protected override void OnRemoveListener()
        {
            base.OnRemoveListener();
            mPlayerBaseModel.Experience.UnRegister(HandleUpdateExp);
            mPlayerBaseModel.Level.UnRegister(HandleUpdateLevel);
            mPlayerBaseModel.Money.UnRegister(HandleUpdateGold);
            mPlayerBaseModel.Iq.UnRegister(HandleUpdateIq);
            mPlayerBaseModel.Eq.UnRegister(HandleUpdateEq);
            this.UnRegisterEvent<UpdateBookRedPointEvent>(HandleBookRedStatus);
            this.UnRegisterEvent<UpdateProfessionPhotoEvent>(HandleUpdateProfessionIcon);
            EventManager.RemoveListener(EventName.GetBookTrans, handlerGetBookTrans);
            EventManager.RemoveListener(EventName.OnFullScrUIClose, onFullScrClose);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The initial values are read here because the model listeners only react to later
            // changes.
            _goldCount.text = mPlayerBaseSystem.GetFormatMoney();
            _iq.text = mPlayerBaseSystem.GetIq().ToString();
            _eq.text = mPlayerBaseSystem.GetEq().ToString();
            _sceneLvText.GetComponent<Text>().text = string.Format("Lv{0}", mPlayerBaseSystem.GetLevel());

            // Calling the level handler on enable also runs its unlock checks, tracking events,
            // hang-button logic and scene name for the current level.
            HandleUpdateLevel(mPlayerBaseSystem.GetLevel());
            HandleUpdateExp(mPlayerBaseSystem.GetExperience());
            // Null means refresh only: no red event is removed, and all three points are
            // recomputed.
            HandleBookRedStatus(null);

            // A new cell is instantiated for every suite each time the window is enabled; the cells of
            // an earlier enable are destroyed first (the template stays, it is inactive).
            foreach (Transform old in _normalFurnitureContent)
            {
                if (old.gameObject.activeSelf) UnityEngine.Object.Destroy(old.gameObject);
            }
            Dictionary<string, SingleNormalFurniture> singleInfoDict =
                this.GetSystem<INormalFurnitureSystem>().GetNorSuiteDict();
            foreach (var _item in singleInfoDict)
            {
                Transform cell = Instantiate(_normalFurnitureCell, _normalFurnitureContent);
                cell.gameObject.SetActive(true);
                cell.GetComponent<Ctrl.Cell.NormalFurnitureCell>()
                    .ResetData(_item.Key);
            }
            // The guide singleton is initialised last, after the furniture cells exist.
            MonoSingleton<GuideSgltSc>.Instance.Init();
        }

        private void HandleUpdateGold(int value)
        {
            // The gold label pops up to scale 1.2 in 0.1 s and back to 1 in 0.1 s. The text is set
            // right away while the pop plays.
            Transform tf = _goldCount.transform;
            Sequence seq = DOTween.Sequence();
            seq.Append(tf.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.1f));
            seq.Append(tf.DOScale(new Vector3(1, 1, 1), 0.1f));
            _goldCount.text = FormatUtils.FormatMoney(value);
        }

        private void HandleUpdateExp(int exp)
        {
            Dictionary<int, SceneExp> sceneExpDict = MonoSingleton<LoadingGameConf>.Instance.GetSceneExpDict();
            int level = mPlayerBaseSystem.GetLevel();
            // A level with no entry in the experience table leaves both the bar and the text
            // unchanged.
            if (sceneExpDict.ContainsKey(level))
            {
                // The ratio is formatted with "F" (two decimals) and parsed back, which rounds
                // both the bar and the percentage. For example, 50 of 200 exp gives 0.25, a 0.12 s
                // fill tween to 0.25 and the text "25%".
                double ratio = (float)exp / sceneExpDict[level].Exp;
                string str = ratio.ToString("F");
                _progressImage.DOFillAmount((float)System.Convert.ToDouble(str), 0.12f);
                _progressText.GetComponent<Text>().text = string.Format("{0}%", (float)System.Convert.ToDouble(str) * 100);
            }
        }

        private void HandleUpdateLevel(int level)
        {
            // These tracking events fire every time the handler runs at level 3 or 9, including
            // the run from OnEnable.
            if (level == 3) this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_4", false);
            if (level == 9) this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_7", false);
            // Every locked suite (Status 0) whose config SceneValue is at or below the current
            // level is unlocked and announced with a command. These checks use the system's level,
            // not the argument.
            foreach (var _item in this.GetSystem<INormalFurnitureSystem>().GetNorSuiteDict())
            {
                if (_item.Value.Status == 0)
                {
                    NormalSuite normalSuite = MonoSingleton<LoadingGameConf>.Instance.NormalSuiteDictById[_item.Value.Id];
                    if (mPlayerBaseSystem.GetLevel() >= normalSuite.SceneValue)
                    {
                        this.GetSystem<INormalFurnitureSystem>().UnlockSuite(_item.Key);
                        this.SendCommand(new UnlockNormalFurnitureCommand(_item.Key));
                    }
                }
            }

            // Config suites 301 and 601 also send unlock commands for the desk and bed keys, but
            // only when the level equals their SceneValue exactly, not when it is above.
            if (mPlayerBaseSystem.GetLevel() == MonoSingleton<LoadingGameConf>.Instance.NormalSuiteDictById[301].SceneValue)
            {
                this.SendCommand(new UnlockNormalFurnitureCommand("Dask"));
            }
            if (mPlayerBaseSystem.GetLevel() == MonoSingleton<LoadingGameConf>.Instance.NormalSuiteDictById[601].SceneValue)
            {
                this.SendCommand(new UnlockNormalFurnitureCommand("Bed"));
            }
            _sceneLvText.GetComponent<Text>().text = string.Format("Lv{0}", level);

            //当等级达到阶段值，出现自动挂机按钮
            handlerFastHangWhenLvlUp();

            //当等级增加时，变换scenesName的文字
            ScenesName(level);
        }

        /// <summary>
        /// Levels 1–9, 10–19, 20–29, 30–39 and 40–50 each pick one name. A level of 0 or below, or
        /// above 50, leaves the text as it was.
        /// </summary>
        private void ScenesName(int level)
        {
            if (level > 0 && level < 10)
            {
                scenesName.text = "隔断房";
            }
            else if (level > 9 && level < 20)
            {
                scenesName.text = "单身公寓";
            }
            else if (level > 19 && level < 30)
            {
                scenesName.text = "精致公寓";
            }
            else if (level > 29 && level < 40)
            {
                scenesName.text = "豪华公寓";
            }
            else if (level > 39 && level < 51)
            {
                scenesName.text = "海景别墅";
            }
        }

        /// <summary>
        /// At or above the open level, the button is shown only while preLvlNum is below that
        /// level. After the first show, preLvlNum holds the level of that moment, so later calls
        /// leave the button as it is. Below the open level the button is hidden.
        /// </summary>
        private void handlerFastHangWhenLvlUp()
        {
            if (mPlayerBaseSystem.GetLevel() >= TheGameUtils.Fast_Offline_Open_Level)
            {
                if (preLvlNum < TheGameUtils.Fast_Offline_Open_Level)
                {
                    mHangBtn.MyShow();
                    preLvlNum = mPlayerBaseSystem.GetLevel();
                }
            }
            else
            {
                mHangBtn.MyHide();
            }
        }

        private void HandleUpdateIq(int value)
        {
            _iq.text = value.ToString();
        }

        private void HandleUpdateEq(int value)
        {
            _eq.text = value.ToString();
        }
        private void handlerGetBookTrans(EventMsg msg)
        {
            // Answers the GetBookTrans event by handing the book transform to the job singleton.
            MonoSingleton<JobSgltSc>.Instance.winBook = bookTrans;
        }

        private void HandleUpdateProfessionIcon(UpdateProfessionPhotoEvent msg)
        {
            // Both sprites are loaded by the current job's Job_Desc, with an empty string used
            // when it is null.
            _profession.sprite = HallResLoader.LoadSync<Texture2D>("LobbyProfessionsIcon",
                MonoSingleton<JobSgltSc>.Instance.JobDicById[mWorkModel.NowWorkID.Value].Job_Desc ?? "").CreateSprite();
            _headIcon.sprite = HallResLoader.LoadSync<Texture2D>("ChatToSelfIcon",
                MonoSingleton<JobSgltSc>.Instance.JobDicById[mWorkModel.NowWorkID.Value].Job_Desc ?? "").CreateSprite();
            // The index defaults to 1 when Job_Desc matches none of the eleven cases. The chosen
            // index picks the home_chenghao{i} title sprite.
            int i = 1;
            switch (MonoSingleton<JobSgltSc>.Instance.JobDicById[mWorkModel.NowWorkID.Value].Job_Desc)
            {
                case "自由职业":
                    i = 1;
                    break;
                case "街头艺人":
                    i = 2;
                    break;
                case "街头跑腿":
                    i = 3;
                    break;
                case "酒吧驻场":
                    i = 4;
                    break;
                case "工厂工人":
                    i = 5;
                    break;
                case "直播艺人":
                    i = 6;
                    break;
                case "职场文员":
                    i = 7;
                    break;
                case "IT精英":
                    i = 8;
                    break;
                case "霸道总裁":
                    i = 9;
                    break;
                case "当红巨星":
                    i = 10;
                    break;
                case "网络红人":
                    i = 11;
                    break;
            }
            _professionName.sprite = HallResLoader.LoadSync<Texture2D>("home",
                string.Format("home_chenghao{0}", i)).CreateSprite();
        }

        private void HandleBookRedStatus(UpdateBookRedPointEvent msg)
        {
            // A non-zero event value is removed from the story model before the points are
            // recomputed.
            if (msg != null && msg.Value != 0)
            {
                this.GetModel<IStoryModel>().RemoveRedEvent(msg.Value);
            }
            Dictionary<string, List<int>> redDict = this.GetModel<IStoryModel>().RedDict;

            // All three points are cleared first, so each call rebuilds them from the current red
            // dictionary.
            _npcRedPoint.SetActive(false);
            _specialFurnitureRedPoint.SetActive(false);
            _smallFurnitureRedPoint.SetActive(false);

            foreach (var _item in redDict)
            {
                // Keys are numeric strings, and int.Parse throws on any other key. Key 1 is the
                // NPC list, 2 special furniture and 3 small furniture; other numbers are ignored.
                int _itemKey = int.Parse(_item.Key);
                switch (_itemKey)
                {
                    case 1:
                        foreach (var _eleItem in MonoSingleton<LoadingGameConf>.Instance.GetNpcConfigDict())
                        {
                            // An NPC lights the point when its call item is listed under key 1 and
                            // the bag holds at least CallreqItemCount of it.
                            int reqItemId = _eleItem.Value.CallreqItem;
                            if (_item.Value.Contains(reqItemId))
                            {
                                int reqItemNum = mBagSystem.GetGoodsCount(reqItemId);
                                if (_eleItem.Value.CallreqItemCount <= reqItemNum)
                                {
                                    _npcRedPoint.SetActive(true);
                                }
                            }
                        }
                        break;
                    case 2:
                        if (_item.Value.Count == 0)
                        {
                            // This continue moves on to the next dictionary entry, the same as
                            // break would here.
                            continue;
                        }
                        foreach (var _eleItem in this.GetSystem<ISpecialFurnitureSystem>().GetSpeSuiteDict())
                        {
                            // Only locked special suites (UnClock 0) count, and each also needs
                            // its call item listed and enough of it in the bag.
                            if (_eleItem.Value.UnClock == 0)
                            {
                                int _reqItemId = MonoSingleton<LoadingGameConf>.Instance.SpecialSuiteDictById[_eleItem.Value.Id].CallreqItem;
                                if (_item.Value.Contains(_reqItemId))
                                {
                                    int _chipNum = mBagSystem.GetGoodsCount(_reqItemId);
                                    if (MonoSingleton<LoadingGameConf>.Instance.SpecialSuiteDictById[_eleItem.Value.Id].CallreqItemCount <= _chipNum)
                                    {
                                        _specialFurnitureRedPoint.SetActive(true);
                                    }
                                }
                            }
                        }
                        break;
                    case 3:
                        if (_item.Value.Count == 0)
                        {
                            continue;
                        }
                        // Any non-empty list under key 3 lights the small furniture point with no
                        // further check.
                        _smallFurnitureRedPoint.SetActive(true);
                        break;
                }
            }
        }

        /// <summary>
        /// Debug only: plays the coin effect and adds 50000 gold, with false as AddMoney's second
        /// argument.
        /// </summary>
        private void HandleAddGold()
        {
            Transform collectFrom = transform;
            MonoSingleton<CommonUI>.Instance.CurrencyCollect(collectFrom, _goldCount.transform, 10, 0.5f);
            mPlayerBaseSystem.AddMoney(50000, false);
        }

        private void HandleAddExp()
        {
            int level = mPlayerBaseSystem.GetLevel();
            // Debug only: adds 12 experience, but only while the current level has an entry in the
            // experience table.
            if (MonoSingleton<LoadingGameConf>.Instance.GetSceneExpDict().ContainsKey(level) == true)
            {
                mPlayerBaseSystem.AddExperience(12);
            }
        }

        private void QuickGame()
        {
            // Reports a tracking event, then sends QuickGameCommand.
            this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_3", false);
            this.SendCommand<QuickGameCommand>();
        }

        //关闭全屏幕界面后执行这个
        void onFullScrClose(EventMsg msg)
        {
            // Runs only when the workstation root has exactly two children. The top bar is then
            // moved 200 up and the bottom bar 200 down, and both tween back over 0.8 s; e.g. a top
            // bar at y 0 jumps to 200 and slides back to 0.
            if (UIRoot.workstation.childCount == 2)
            {
                Vector3 tmp = topTf.localPosition;
                tmp.y += ANI_DIS;
                topTf.localPosition = tmp;
                topTf.DOLocalMoveY(tmp.y - ANI_DIS, ANI_TIME);

                tmp = bottomTf.localPosition;
                tmp.y -= ANI_DIS;
                bottomTf.localPosition = tmp;
                bottomTf.DOLocalMoveY(tmp.y + ANI_DIS, ANI_TIME);
            }
        }


    }
}
