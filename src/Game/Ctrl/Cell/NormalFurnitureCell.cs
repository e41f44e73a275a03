/*
 * Runs one shop cell for a normal furniture suite. It shows a locked, buy or upgrade state and
 * prices each level from a '|'-separated config list multiplied by a buff discount, and it spends
 * money to buy or level up. ResetData builds the whole view from the suite record in the furniture
 * system and the config row for its Id. It runs again after a purchase, after passing the last
 * listed level, and on an unlock event for the same key. needGold, discount and _isMax are shared
 * by pricing, the click handlers and the once-per-second affordability check, so DisplayPrice must
 * run after discount is set.
 */
using FindingLoveGame;

using Game.Ctrl.Cell;
using DG.Tweening;

using Hall;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using Base;
using Common;

namespace Game.Ctrl.Cell
{
    public class NormalFurnitureCell : AbstractFindLoveGameController
    {
        private Transform _tagNode;
        private Text _priceText;
        private Text _goodsName;
        private Text _buyName;
        private Image _goodsImage;
        private Image _levelProgressImage;
        private Text _levelText;
        private Image _smallFurnitureImage;
        

        private CanvasGroup _buyLight;
        private Image _buyNew;

        /// <summary>
        /// Per-player record for this suite, taken from the furniture system's dictionary; its
        /// Status, Level and TotalLv choose the state and the level shown.
        /// </summary>
        private SingleNormalFurniture _suiteSingleInfo;

        /// <summary>
        /// Config row for the record's Id, holding the level prices, buff values, icon, scene
        /// requirement and NextId.
        /// </summary>
        private NormalSuite _info;

        /// <summary>
        /// Listed price for each level, indexed by the record's current Level; null means the suite
        /// has no levels.
        /// </summary>
        private string[] _levelArr;

        /// <summary>
        /// Buff value for each level, read at the same index as the price when an upgrade is paid.
        /// </summary>
        private string[] _buffArr;

        /// <summary>
        /// Key into the furniture system's dictionary; clicks and handlers re-read the record
        /// through this key.
        /// </summary>
        private string _curSuite;

        private Transform _mTransform;
        private int part;

        private Sequence sequence;
        /// <summary>
        /// Once set, DisplayPrice stops writing, so the price of 0 shown at max level stays.
        /// </summary>
        private bool _isMax;
        INormalFurnitureSystem mNormalFurnitureSystem;
        IPlayerBaseSystem mPlayerBaseSystem;
        /// <summary>
        /// Price last shown by DisplayPrice, or 0 at max level. Buy and ClickEvent charge this
        /// amount, and CheckIsEnough compares it with the player's money.
        /// </summary>
        private int needGold;
        private GameObject _bottomGrey;

        /// <summary>
        /// Rebuilds the cell from scratch for the given key, so it is safe to call after any change
        /// to the suite's record.
        /// </summary>
        public void ResetData(string key)
        {
            _curSuite = key;
            _suiteSingleInfo = mNormalFurnitureSystem.GetNorSuiteDict()[key];
            _info = LoadingGameConf.Instance.NormalSuiteDictById[_suiteSingleInfo.Id];
            string goodsName = "";
            string buyName = "";
            // A single price with no separator is a list of one level. Only an empty value leaves
            // the array null, which later reads as "no levels".
            if (_info.UpLevel != "")
            {
                _info.UpLevel = _info.UpLevel.TrimStart('\"');
                _info.UpLevel = _info.UpLevel.TrimEnd('\"');
                _levelArr = _info.UpLevel.Split('|');
            }
            else
            {
                _levelArr = null;
            }

            if (_info.BuffValue != "")
            {
                _info.BuffValue = _info.BuffValue.TrimStart('\"');
                _info.BuffValue = _info.BuffValue.TrimEnd('\"');
                _buffArr = _info.BuffValue.Split('|');
            }
            else
            {
                _buffArr = null;
            }

            // The scene requirement is checked first; below it, only the lock is shown and the
            // click shows a tip.
            if (_info.SceneValue <= mPlayerBaseSystem.GetLevel())
            {
                // Status 1 is buy mode and higher values are upgrade mode; status 0 with the scene
                // met leaves Lock and UnLock as they are.
                if (_suiteSingleInfo.Status >= 1)
                {
                    _goodsImage.sprite =
                        mResLoader.LoadSync<Texture2D>("ptjj", _info.Icon ?? "").CreateSprite();
                    _mTransform.Find("Lock").gameObject.SetActive(false);
                    _mTransform.Find("UnLock").gameObject.SetActive(true);
                    if (_suiteSingleInfo.Status == 1)
                    {
                        IsBuy(true);
                        buyName = "购买" + _info.TypeName;
                        DisplayPrice(0);
                        // Pulses the buy highlight between alpha 1 and 0.3, one second each way,
                        // looping until Buy kills the sequence.
                        sequence = DOTween.Sequence();
                        sequence.Append(_buyLight.DOFade(0.3f, 1f));
                        sequence.Append(_buyLight.DOFade(1f, 1f));
                        sequence.SetLoops(-1);
                        sequence.Play();
                    }
                    else
                    {
                        IsBuy(false);
                        goodsName = _info.Name;
                        // A price exists only while Level is below the number of listed prices; at
                        // Level equal to the length, the index would be out of range, and the
                        // max-level checks below take over.
                        if (_buffArr != null && _levelArr != null && _levelArr.Length != _suiteSingleInfo.Level)
                        {

                            // Rebuilds discount from the active buffs before the price is shown;
                            // the handler does not read its event argument, so null is passed.
                            CalculateBuffDiscount(null);
                            int level = _suiteSingleInfo.Level;
                            // Fills the 136-pixel bar by level divided by level count, e.g. level
                            // 1 of 4 gives a width of 34.
                            float setValue = level * 1.0f / _levelArr.Length;

                            _levelProgressImage.GetComponent<RectTransform>().sizeDelta = new Vector2(136 * setValue, 16);

                            DisplayPrice(level);
                        }
                    }

                    _levelText.text = string.Format("{0}级", _suiteSingleInfo.TotalLv);

                    // Max level when there is no next suite and no level lists: full bar, price 0,
                    // and _isMax set.
                    if (_info.NextId == 0 && _buffArr == null && _levelArr == null)
                    {
                        _levelProgressImage.GetComponent<RectTransform>().sizeDelta = new Vector2(136, 16);
                        _levelText.text = "满级";
                        _priceText.text = "0";
                        needGold = 0;
                        _isMax = true;
                    }

                    // Also max when the last listed level is reached and NextId is 0; with a
                    // NextId, reaching the end moves to the next suite in ClickEvent instead.
                    if (_levelArr != null && _levelArr.Length == _suiteSingleInfo.Level && _info.NextId == 0)
                    {
                        _levelProgressImage.GetComponent<RectTransform>().sizeDelta = new Vector2(136, 16);
                        _levelText.text = "满级";
                        _priceText.text = "0";
                        needGold = 0;
                        _isMax = true;
                    }
                }
            }
            else
            {
                // Scene level too low: the lock's button shows the scene level needed.
                Transform transform = _mTransform.Find("Lock");
                transform.gameObject.SetActive(true);
                transform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    CommonUI.Instance.ShowBannerTips($"场景等级{_info.SceneValue}解锁");
                });
            }

            InitUI(goodsName, buyName, _info.Icon);
        }

        /// <summary>
        /// Resets discount to 1. For an upgradable suite whose scene is unlocked, it then applies
        /// the linked small furniture's buff if the player has it: the tag shows its text and icon,
        /// and discount becomes 1 − BuffValue / 10000.
        /// </summary>
        void UpdateSmallFurnitureBuff()
        {
            discount = 1;
            
            if (_info.SceneValue > mPlayerBaseSystem.GetLevel())
            {
                return;
            }

            if (_suiteSingleInfo.Status > 1)
            {
                List<string> buffKeys = this.GetModel<IBuffModel>().GetAllBuff().Keys.ToList();
                if (buffKeys.Count != 0)
                {
                    // The small furniture is looked up by this suite's config Id, and its BuffId
                    // is matched against the active buff keys as a string.
                    SmallFurniture single = LoadingGameConf.Instance.SmallFurnitureDictByGuideId[_info.Id];
                    int buffId = single.BuffId;
                    if (buffKeys.Contains(buffId.ToString()))
                    {
                        _tagNode.gameObject.SetActive(true);
                        _tagNode.Find("BuffMsg").GetComponent<Text>().text = single.BuffDesc;
                        _smallFurnitureImage.sprite =
                            mResLoader.LoadSync<Texture2D>("xiaowujian", single.Icon ?? "").CreateSprite();
                        // For example, a BuffValue of 1500 gives a discount of 0.85.
                        discount = (1f - (single.BuffValue / 10000f));
                        
                        DisplayPrice(_suiteSingleInfo.Level);
                    }
                }
            }
        }

        
        /// <summary>
        /// Price is the ceiling of the level's listed price times discount, e.g. 999 × 0.85 =
        /// 849.15, shown as 850. Nothing changes at max level.
        /// </summary>
        void DisplayPrice(int level)
        {
            if (_isMax)
            {
                return;
            }
            float baseValue = Mathf.Ceil(Convert.ToInt32(_levelArr[level]) * discount);
            needGold = Convert.ToInt32(baseValue);
            _priceText.text = Convert.ToInt32(baseValue).ToString();
        }

        /// <summary>
        /// true shows the buy name, pulsing light and new marker and hides the progress bar and
        /// goods name; false does the reverse.
        /// </summary>
        private void IsBuy(bool flag)
        {
            Transform unLock = _mTransform.Find("UnLock");
            unLock.Find("ProgressBg").gameObject.SetActive(!flag);
            unLock.Find("GoodsName").gameObject.SetActive(!flag);
            unLock.Find("BuyName").gameObject.SetActive(flag);
            _buyLight.gameObject.SetActive(flag);
            _buyNew.gameObject.SetActive(flag);
        }

        private void InitUI(string gn, string bn, string imageId)
        {
            _goodsName.text = gn;
            _buyName.text = bn;
        }

        /// <summary>
        /// Caches child references once; these paths must match the prefab hierarchy, or the
        /// lookups that follow fail.
        /// </summary>
        private void Awake()
        {
            _mTransform = transform;
            mNormalFurnitureSystem = this.GetSystem<INormalFurnitureSystem>();
            mPlayerBaseSystem = this.GetSystem<IPlayerBaseSystem>();
            _tagNode = _mTransform.Find("UnLock/Tag");
            _priceText = _mTransform.Find("UnLock/PriceText").GetComponent<Text>();
            _goodsName = _mTransform.Find("UnLock/GoodsName").GetComponent<Text>();
            _buyName = _mTransform.Find("UnLock/BuyName").GetComponent<Text>();
            _goodsImage = _mTransform.Find("UnLock/GoodsImage").GetComponent<Image>();
            _levelProgressImage = _mTransform.Find("UnLock/ProgressBg/Image").GetComponent<Image>();
            _levelText = _mTransform.Find("UnLock/ProgressBg/Text").GetComponent<Text>();
            _smallFurnitureImage = _mTransform.Find("UnLock/Tag/Mark/Image").GetComponent<Image>();
            _buyLight = _mTransform.Find("UnLock/Bg/BuyLight").GetComponent<CanvasGroup>();
            _buyNew = _mTransform.Find("UnLock/Bg/BuyNew").GetComponent<Image>();
            _bottomGrey = _mTransform.Find("UnLock/Bg/Bottom/BottomGrey").gameObject;
            
        }
        
        private void Start()
        {
            Animator goodsBtnAni = _mTransform.Find("UnLock").GetComponent<Button>().animator;
            _mTransform.Find("UnLock").GetComponent<Button>().onClick.AddListener(() =>
            {
                goodsBtnAni.Play("Pressed", 0, 0f);
                // Restarts the Pressed state from its first frame, and Update(0) applies it at
                // once, so every click replays the press animation.
                goodsBtnAni.Update(0f);
                ClickEvent();
            });
            // Both handlers are removed when this object is destroyed, so events no longer reach
            // this cell after that.
            this.RegisterEvent<UnlockNormalFurnitureEvent>(Unlock).UnRegisterWhenGameObjectDestroyed(gameObject);
            this.RegisterEvent<UpdateFurnitureBuffToDiscountEvent>(CalculateBuffDiscount)
                .UnRegisterWhenGameObjectDestroyed(gameObject);
            StartCoroutine(nameof(CheckIsEnough));
        }

        /// <summary>
        /// Once per second, greys the bottom when needGold is more than the player's money and
        /// clears the grey when it is not.
        /// </summary>
        IEnumerator CheckIsEnough()
        {
            if (_isMax)
            {
                yield return null;
            }
            WaitForSeconds waitTime = new WaitForSeconds(1f);
            while (true)
            {
                
                // isGrey makes SetActive run only when affordability changes.
                if (needGold > this.GetModel<IPlayerBaseModel>().Money.Value)
                {
                    if (isGrey)
                    {
                        yield return waitTime;
                        continue;
                    }
                    isGrey = true;
                    _bottomGrey.SetActive(true);
                }
                else
                {
                    if (isGrey == false)
                    {
                        yield return waitTime;
                        continue;
                    }

                    isGrey = false;
                    _bottomGrey.SetActive(false);
                }
                yield return waitTime;
            }
        }
        
        /// <summary>
        /// Handles buff updates and also serves ResetData. The small-furniture step resets discount
        /// to 1 before the special buff is subtracted, so swapping the two calls would lose the
        /// special buff. The price is then redrawn for the level in the system record.
        /// </summary>
        private void CalculateBuffDiscount(UpdateFurnitureBuffToDiscountEvent obj)
        {
            UpdateSmallFurnitureBuff();
            UpdateSpecialFurnitureBuff();
            if (!_isMax)
            {
                var info = mNormalFurnitureSystem.GetNorSuiteDict()[_curSuite];
                DisplayPrice(info.Level);
            }
            
        }

        void UpdateSpecialFurnitureBuff()
        {
            if (this.GetModel<IBuffModel>().GetAllBuff().TryGetValue("2000", out var playerDiscount))
            {
                // The value is in parts of 10000, e.g. 500 takes 0.05 off, so 0.85 becomes 0.80.
                discount -= (playerDiscount/10000f);
            }
        }
        
        /// <summary>
        /// Only the cell whose key matches the unlocked furniture rebuilds.
        /// </summary>
        private void Unlock(UnlockNormalFurnitureEvent obj)
        {
            if (obj.FurnitureName==_curSuite)
            {
                ResetData(_curSuite);
            }
        }

        /// <summary>
        /// If the payment succeeds, it sends the purchase command, marks the suite bought with one
        /// level, uploads a tracking point when InfoId returns a non-empty id, stops the buy pulse
        /// and rebuilds the cell in upgrade state.
        /// </summary>
        void Buy(string key,NormalSuite info)
        {
            // Buying costs the shown (discounted) first level price. The money check and deduction
            // happen together, and state changes only if that succeeds.
            if (mPlayerBaseSystem.ReduceMoney(needGold))
            {
                
                this.SendCommand(new NormalFurnitureLevelCommand(key, info.Id, true, true)); //通知点后端数据
                mNormalFurnitureSystem.BuySuite(key);
                mNormalFurnitureSystem.AddSuiteLevel(_curSuite,1);
                var pointId = this.GetSystem<IBuryPointSystem>().InfoId(info.Id);
                if (pointId != "")
                {
                    this.GetSystem<IBuryPointSystem>().UpLoadData(pointId);
                }
                sequence.Kill(false);
                ResetData(_curSuite);
            }
            else
            {
                print("金币不足，无法购买");
                CommonUI.Instance.ShowBannerTips("金币不足，无法购买");
            }
        }

        /// <summary>
        /// Price multiplier, 1 with no buff; CalculateBuffDiscount rebuilds it from 1 each time.
        /// </summary>
        private float discount = 1;
        private bool isGrey;
        /// <summary>
        /// Handles a press on the unlocked cell. At max level it shows a tip, status 1 buys, and
        /// otherwise it pays needGold for one level. Inside the price list the level advances in
        /// place. Past the last entry it keeps the suite when NextId is 0 or moves to NextId, then
        /// rebuilds, and it refunds if the scene level is too low.
        /// </summary>
        void ClickEvent()
        {
           
            // Same two max-level conditions as in ResetData.
            if ((_info.NextId == 0 && _buffArr == null && _levelArr == null) ||
                (_levelArr != null && _levelArr.Length == _suiteSingleInfo.Level && _info.NextId == 0))
            {
                WindowManager.Instance.ShowTips("提示", "该家具已满级");
                return;
            }

            var suite = mNormalFurnitureSystem.GetNorSuiteDict()[_curSuite];

            if (suite.Status == 1)
            {
                NormalSuite info = LoadingGameConf.Instance.NormalSuiteDictById[suite.Id];
                Buy(_curSuite,info);
                return;
            }
            int level = suite.Level;
            // The buff value comes from the current level index, before it is incremented; the price
            // is the one shown for that level, after the discount.
            int buffValue = int.Parse(_buffArr[level]);
            int price = needGold;
            if (!mPlayerBaseSystem.ReduceMoney(price))
            {
                CommonUI.Instance.ShowBannerTips("金币不足，无法购买");
                return;
            }
            // Example: with three listed prices and Level 2, level becomes 3, which is not below
            // 3, so the end-of-list branch runs.
            level++;
            if (level < _levelArr.Length)
            {
                float setValue = level * 1.0f / _levelArr.Length;

                _levelProgressImage.GetComponent<RectTransform>().sizeDelta = new Vector2(136 * setValue, 16);

                // Writes the next level's listed price, without discount, into the buy name text.
                _buyName.text = Convert.ToInt32(_levelArr[level]).ToString();
                mNormalFurnitureSystem.AddSuiteLevel(_curSuite, level);
                mPlayerBaseSystem.AddExperience(_info.Exp);
                this.GetModel<IBuffModel>().CreateOrUpdateBuff(_info.BuffID, buffValue);
                // needGold now holds the next level's discounted price, ready for the next click.
                DisplayPrice(level);
                _levelText.text = string.Format("{0}级", suite.TotalLv);
                this.SendCommand(new NormalFurnitureLevelCommand(_curSuite, _info.Id, true, false)); //通知点后端数据

                
            }
            else
            {
                // The bar is emptied; if the upgrade goes ahead, ResetData redraws it for the new
                // state.
                _levelProgressImage.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 16);
                print("家具升级");
                if (mPlayerBaseSystem.GetLevel() >= _info.SceneValue)
                {
                    if (_info.NextId == 0)
                    {
                        mNormalFurnitureSystem.AddSuiteLevel(_curSuite, level);
                        this.SendCommand(new NormalFurnitureLevelCommand(_curSuite, _info.Id, true, false)); //通知点后端数据
                    }
                    else
                    {
                        // Moves this key to the next config suite; the command carries the new Id
                        // and a final flag of true, as in Buy.
                        this.GetSystem<INormalFurnitureSystem>().UpdateSuite(_curSuite,_info.NextId);
                        this.SendCommand(new NormalFurnitureLevelCommand(_curSuite, _info.NextId, true, true)); //通知点后端数据
                    }

                    mPlayerBaseSystem.AddExperience(_info.Exp);
                    this.GetModel<IBuffModel>().CreateOrUpdateBuff(_info.BuffID, buffValue);

                    ResetData(_curSuite);
                    
                }
                else
                {
                    // Scene level too low: the money taken above is given back, and no level or
                    // buff change is stored.
                    mPlayerBaseSystem.AddMoney(price,false);
                    CommonUI.Instance.ShowBannerTips("场景等级不足");
                }
            }
            // Runs after either branch, refund included, and uploads a fixed tracking point when
            // config Id 101 reaches local level 2.
            if (level ==2&&_info.Id == 101)
            {
                this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_10");
            }
        }

        private ResLoader mResLoader = ResLoader.Allocate();
    }
}
