/*
 * Drives one special-furniture card in the UI. Awake caches the child widgets by path, and
 * InitData, which needs those references, reads the piece's state from ISpecialFurnitureSystem and
 * its row from LoadingGameConf.SpecialSuiteDictById. It then picks a locked, unlockable or
 * unlocked display together with the button's handler: the detail panel through the
 * SpawnSpecialFurnitureDetail delegate, or a compound command given InitData as its callback. An
 * UnlockSpecialFurnitureEvent for the same key re-runs InitData, so the card redraws after
 * changes.
 */
using UnityEngine.UI;
using UnityEngine;
using QFramework;
using System;
using DG.Tweening;
using Common;
using FindingLoveGame;
using Hall;
using UnityEngine.Events;

namespace Game.Ctrl.Cell
{
    public class SpecialFurnitureCell : AbstractFindLoveGameController
    {
        /// <summary>
        /// Invoked with the current key when the detail panel is requested; while it is null, those
        /// clicks do nothing.
        /// </summary>
        public SpawnSpecialFurnitureDetailDelegate SpawnSpecialFurnitureDetail;

        private Text _gradeText;

        private Text _titleText;

        private Image _iconImage;

        private Slider _slider;

        private Text _sliderText;

        private GameObject _mask;

        private Button _clickBtn;

        private string _key;

        /// <summary>
        /// Loads the icon sprites; recycled and cleared in OnDestroy.
        /// </summary>
        private ResLoader mResLoader = ResLoader.Allocate();

        /// <summary>
        /// Created only in the unlockable state for the flashing light; killed when the card
        /// unlocks.
        /// </summary>
        private Sequence sequence;

        private SpecialSuite detailData;

        private IBagSystem mBagSystem;

        private void Awake()
        {
            mBagSystem = this.GetSystem<IBagSystem>();
            _gradeText = transform.Find("GradeBg/GradeText").GetComponent<Text>();
            _titleText = transform.Find("TitleText").GetComponent<Text>();
            _iconImage = transform.Find("IconImage").GetComponent<Image>();
            _slider = transform.Find("Progress").GetComponent<Slider>();
            _sliderText = transform.Find("Progress/ProgressText").GetComponent<Text>();
            _mask = transform.Find("Mask").gameObject;
            _clickBtn = transform.Find("ClickBtn").GetComponent<Button>();
        }

        private void Start()
        {
            //注册切换道具事件
            this.RegisterEvent<UnlockSpecialFurnitureEvent>(ChangeItem).UnRegisterWhenGameObjectDestroyed(this.gameObject);
        }

        private void OnDestroy()
        {
            mResLoader.Recycle2Cache();
            mResLoader = null;
            sequence.Kill();
        }


        /// <summary>
        /// _key holds the name from the last InitData call, so events for other pieces are ignored.
        /// </summary>
        private void ChangeItem(UnlockSpecialFurnitureEvent obj)
        {
            if (obj.FurnitureName == _key)
            {
                InitData(_key);
            }
        }


        //赋值数据
        public void InitData(string suiteName)
        {
            // InitData runs again on every refresh and each run adds one listener, so the old ones
            // are cleared first.
            _clickBtn.onClick.RemoveAllListeners();
            this._key = suiteName;
            var specialFurnitureSystem = this.GetSystem<ISpecialFurnitureSystem>();
            var data = specialFurnitureSystem.GetSingleSpecialFurnitureData(_key);
            detailData = LoadingGameConf.Instance.SpecialSuiteDictById[data.Id];
            // Locked cards count the unlock item; the unlocked branch replaces this with the
            // upgrade item's count.
            var count = mBagSystem.GetGoodsCount(detailData.CallreqItem);
            //所需数量
            var needvalue = detailData.UpLevelVount;
            //最开始为锁定状态
            if (data.UnClock == 0)
            {
                //最开始，显示所需注解数
                needvalue = detailData.CallreqItemCount;
                //展示锁定与可解锁状态状态
                if (count >= needvalue)
                {
                    LockStatus(2);
                    //点击注解事件
                    _clickBtn.onClick.AddListener(CompoundEvent);
                }
                else
                {
                    LockStatus(1);
                    _clickBtn.onClick.AddListener(SpawnSpecialFurnitureDetailPanel);
                }
            }
            //解锁
            else
            {
                count = mBagSystem.GetGoodsCount(detailData.UpLevelItem);
                UnLock();
                //点击详情
                _clickBtn.onClick.AddListener(SpawnSpecialFurnitureDetailPanel);
            }

            _gradeText.text = string.Format("{0}级", data.Level);
            _titleText.text = detailData.Name;

            //创建精灵
            _iconImage.sprite = mResLoader.LoadSync<Texture2D>("jzjj", detailData.Icon)
                .CreateSprite();
            // Level 5 is treated as the top: the bar is full and shows the max text instead of a
            // count.
            if (data.Level == 5)
            {
                _slider.value = 1;
                _sliderText.text = TheGameUtils.MAX_TXT;
            }
            else
            {
                // The ratio is rounded to two decimals through the F format; for example 2 of 3
                // gives 0.6667, then "0.67", then 0.67, and a count above the need gives a value
                // past 1 that the slider clamps to its maximum.
                var progressValue = (float) count / needvalue;
                var result = progressValue.ToString("F");
                _slider.value = (float) Convert.ToDouble(result);
                _sliderText.text = string.Format("{0}/{1}", count, needvalue);
            }
        }

        #region 显示不同状态

        //显示不同状态
        private void LockStatus(int status)
        {
            // Child 1 marks not enough items and child 2 marks ready to unlock; any other status
            // changes nothing.
            Transform q = _mask.transform.Find("1");
            Transform j = _mask.transform.Find("2");
            //未达到注解资格
            switch (status)
            {
                case 1:
                    q.gameObject.SetActive(true);
                    j.gameObject.SetActive(false);
                    break;
                //可注解
                case 2:
                    q.gameObject.SetActive(false);
                    j.gameObject.SetActive(true);
                    //光的闪开闪烁
                    var lightCanvasGroup = j.transform.Find("Light").GetComponent<CanvasGroup>();
                    // Light alpha goes to 0.3 over one second and back to 1 over one second, and
                    // SetLoops(-1) repeats the whole sequence until it is killed.
                    sequence = DOTween.Sequence();
                    sequence.Append(lightCanvasGroup.DOFade(0.3f, 1));
                    sequence.Append(lightCanvasGroup.DOFade(1, 1)).SetLoops(-1);
                    sequence.Play();
                    break;
            }
        }
        private void UnLock()
        {
           
            if (sequence!=null)
            {
                sequence.Kill();
            }


            _mask.SetActive(false);
        }

        #endregion

        public void SpawnSpecialFurnitureDetailPanel()
        {
            if (SpawnSpecialFurnitureDetail!=null)
            {
                SpawnSpecialFurnitureDetail(_key);
            }
        }

        //注解操作

        void CompoundEvent()
        {
            this.SendCommand(new CompoundSpecialFurnitureCommand(_key, InitData));
        }
    }
}
