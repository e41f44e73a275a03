/*
 * Detail popup for one special furniture piece that shows its level, image, texts and an item
 * progress bar, and offers unlock or upgrade. InitData looks up the piece's state by key in the
 * special furniture system and its configuration by id. It then counts the relevant item in the
 * bag and picks which of the three action buttons is visible. The upgrade button sends a command
 * carrying the key and InitData itself as a callback.
 */
using System;
using FindingLoveGame;
using Game.Ctrl.Cell;
using Hall;
using Common;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Game.View
{
    public class SpecialFurnitureDetailWindow : BaseWindow
    {

        private Image _bigImage;
        private Text _goodsNameText;
        private Text _gradeNumText;
        private Slider _slider;
        private Text _chipNumText;
        private Text _descText;
        private Text _buffDescText;

        private Button _compoundBtn;
        private Button _upBtn;
        private Button _confirm;

        /// <summary>
        /// Key of the piece on display, stored by InitData for UpEvent.
        /// </summary>
        private string _key;

        private IBagSystem mBagSystem;
        
        public SpecialFurnitureDetailWindow()
        {
            selfType = WindowType.SpecialFurnitureDetailWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "SpecialFurnitureDetailWindow";
            animType = AnimType.Scale;
        }

        protected override void Awake()
        {
            base.Awake();
            mBagSystem = this.GetSystem<IBagSystem>();
            // The click sound plays when the window object wakes, not on each InitData call.
            this.SendCommand(new PlaySoundCommand(SoundType.ClickSound));
            _bigImage = transform.Find("Panel/ContentBg/GoodsImage").GetComponent<Image>();
            _goodsNameText = transform.Find("Panel/NpcNameBg/NpcName").GetComponent<Text>();
            _gradeNumText = transform.Find("Panel/NpcNameBg/GradeText").GetComponent<Text>();
            _slider = transform.Find("Panel/Progress").GetComponent<Slider>();
            _chipNumText = transform.Find("Panel/Progress/ProgressText").GetComponent<Text>();
            _descText = transform.Find("Panel/DescBg/DescText").GetComponent<Text>();
            _buffDescText = transform.Find("Panel/BuffBg/BuffText").GetComponent<Text>();
            
            _compoundBtn= transform.Find("Panel/CompoundBtn").GetComponent<Button>();
            _upBtn = transform.Find("Panel/UpBtn").GetComponent<Button>();
            _confirm = transform.Find("Panel/Confirm").GetComponent<Button>();
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            for (int i = 0; i < buttonList.Length; i++)
            {
                Button button = buttonList[i];
                string buttonName = button.name;
                switch (buttonName)
                {
                    case ButtonName.CompoundBtn:
                        break;
                    case ButtonName.UpBtn:
                        button.onClick.AddListener(UpEvent);
                        break;
                    case ButtonName.BackBtn:
                        button.onClick.AddListener(() =>
                        {
                            Close();
                        });
                        break;
                    case ButtonName.Confirm:
                        button.onClick.AddListener(() =>
                        {
                            Close();
                        });
                        break;
                }
            }
        }


        /// <summary>
        /// Can be called repeatedly, since each call recomputes everything from current system and
        /// bag data. The configuration lookup uses the dictionary indexer, so an id missing from
        /// SpecialSuiteDictById throws.
        /// </summary>
        public void InitData(string key)
        {
            _key = key;
            var singleData = this.GetSystem<ISpecialFurnitureSystem>().GetSingleSpecialFurnitureData(key);
            var requestData = MonoSingleton<LoadingGameConf>.Instance.SpecialSuiteDictById[singleData.Id];
            
            // Counts the unlock item while locked and the upgrade item once unlocked.
            int hasNum = mBagSystem.GetGoodsCount(requestData.CallreqItem);
            if (singleData.UnClock != 0)
            {
                hasNum = mBagSystem.GetGoodsCount(requestData.UpLevelItem);
            }

            // requireNum starts as the upgrade cost and is replaced by the unlock cost while
            // locked. Locked with too few items shows only Confirm, locked with enough shows the
            // compound button, and unlocked shows the upgrade button.
            int requireNum = requestData.UpLevelVount;
            if (singleData.UnClock==0)//未解锁
            {
                requireNum = requestData.CallreqItemCount;
                if (hasNum < requireNum)//碎片不够解锁，升级按钮不可用
                {
                    _compoundBtn.gameObject.SetActive(false);
                    _upBtn.gameObject.SetActive(false);
                    _confirm.gameObject.SetActive(true);
                }
                else
                {
                    UnLock(false);//可解锁
                }
            }
            else
            {
                UnLock(true);//已解锁
            }
            _bigImage.sprite = resLoader.LoadSync<Texture2D>("jzjj", requestData.Icon).CreateSprite();
            _goodsNameText.text = requestData.Name;
            _gradeNumText.text = $"{singleData.Level}级";
            // The ratio is rounded through a string with format "F", two decimals by default. For
            // example, 1 of 3 gives 0.3333, formatted "0.33" and parsed back as 0.33, while 3 of 4
            // gives 0.75. Only 0 of 0 produces NaN, which shows a full bar and the max text.
            float tmpValue = (float)hasNum / requireNum;
            string tmpStr = tmpValue.ToString("F");
            float progress = (float)Convert.ToDouble(tmpStr);
            if (!float.IsNaN(progress))
            {
                // The bar animates only when the rounded ratio differs from the current value; the
                // count text is set every time.
                if (Math.Abs(_slider.value - progress) > 0)
                {
                    _slider.DOValue((float)Convert.ToDouble(tmpStr), 0.12f);
                }
                _chipNumText.text = $"{hasNum}/{requireNum}";
            }
            else
            {
                _slider.value = 1;
                _chipNumText.text = TheGameUtils.MAX_TXT;
            }
            _descText.text = requestData.Desc;
            _buffDescText.text = requestData.BuffDesc;
            // NextId 0 marks the top level: the upgrade button's first child text becomes the max
            // text and the button is disabled.
            if (requestData.NextId == 0)//最高级别
            {
                _upBtn.transform.GetChild(0).GetComponent<Text>().text = TheGameUtils.MAX_TXT;
                _upBtn.interactable = false;
            }
        }


        /// <summary>
        /// flag false shows the compound button alone and flag true the upgrade button alone;
        /// Confirm is hidden in both cases.
        /// </summary>
        private void UnLock(bool flag)
        {
            _compoundBtn.gameObject.SetActive(!flag);
            _upBtn.gameObject.SetActive(flag);
            _confirm.gameObject.SetActive(false);
        }
        private void CompoundEvent()
        {
        }

        /// <summary>
        /// Passes InitData itself as the command's callback along with the current key.
        /// </summary>
        private void UpEvent()
        {
            this.SendCommand(new UpSpecialFurnitureCommand(_key,InitData));
        }
    }
}
