/*
 * Shows one NPC's portrait, name, description and unlock progress, and sets what the confirm
 * button does. Awake caches the UI components and the bag system, so InitData can only run after
 * the window has been opened. An NPC whose status is 1 shows full progress, with a gray overlay
 * sized from the collection progress. Any other NPC shows progress as the owned count of its
 * required item against the required count.
 */
using Common;
using DG.Tweening;
using FindingLoveGame;
using QFramework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    public class NpcDetailWindow : BaseWindow
    {
        private Slider _slider;
        private Image _npcImage;
        private Image _npcImageGray;

        private Text _npcName;
        private Text _textProgress;
        private Text _textDesc;
        private Text _textConfirm;
        private Button _btnConfirm;
        /// <summary>
        /// Used to count how many of the NPC's required item the player owns.
        /// </summary>
        private IBagSystem mBagSystem;

        /// <summary>
        /// The NPC last passed to InitData.
        /// </summary>
        private NpcConfig _info;
        public NpcDetailWindow()
        {
            selfType = WindowType.NpcDetailWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "NpcDetailWindow";
            animType = AnimType.Scale;
        }

        public void InitData(NpcConfig info, float progressValue)
        {
            _info = info;
            // Read before any branching, because the locked branches need it.
            int itemCount = mBagSystem.GetGoodsCount(info.CallreqItem);
            // A null Icon2 falls back to an empty name; the gray variant below appends "_gray"
            // directly, so a null Icon2 loads just "_gray".
            _npcImage.sprite = resLoader.LoadSync<Texture2D>("npc", info.Icon2??"").CreateSprite();
            _npcImageGray.sprite = resLoader.LoadSync<Texture2D>("npc", info.Icon2 + "_gray").CreateSprite();
            _npcName.text = info.Name;
            _textDesc.text = info.Desc;
            // Clears the confirm handlers from any earlier InitData call, so they don't stack when
            // the window is reused.
            _btnConfirm.onClick.RemoveAllListeners();
            // Status 1 is the only case that uses progressValue.
            if (this.GetModel<INpcModel>().GetNpcStatus((info.Id).ToString()) == 1)
            {
                _slider.value = 1;
                _textProgress.text = TheGameUtils.MAX_TXT;
                _textConfirm.text = "确定";
                // The gray overlay covers what is not yet done, e.g. progress 0.25 leaves 0.75 of
                // it filled.
                _npcImageGray.fillAmount = 1- progressValue;
                _btnConfirm.onClick.AddListener(() =>
                {
                    Close(false);
                    this.SendCommand<PlaySoundCommand>(new PlaySoundCommand(SoundType.ClickSound));
                });
            }
            else
            {
                // Enough items shows full progress even though the NPC's status is not 1.
                if (itemCount >= info.CallreqItemCount)
                {
                    _slider.value = 1;
                    _textProgress.text = TheGameUtils.MAX_TXT;
                    _textConfirm.text = "解锁";
                }
                else
                {
                    // Float ratio, e.g. 3 of 10 owned gives 0.3 and the text "3/10".
                    float currProgressValue = (float)itemCount / info.CallreqItemCount;
                    // Rounded through "F" formatting to the culture's default fixed-point digits
                    // before being set on the slider.
                    string progressStr = currProgressValue.ToString("F");
                    _slider.value = (float)Convert.ToDouble(progressStr);
                    _textProgress.text = $"{itemCount}/{info.CallreqItemCount}";
                    _textConfirm.text = "确定";

                    _btnConfirm.onClick.AddListener(()=> {
                        Close(false);
                        this.SendCommand<PlaySoundCommand>(new PlaySoundCommand(SoundType.ClickSound));
                    });
                }
            }
        }
        protected override void Awake()
        {
            base.Awake();
            mBagSystem = this.GetSystem<IBagSystem>();
            this.SendCommand<PlaySoundCommand>(new PlaySoundCommand(SoundType.ClickSound));
            _npcImage = transform.Find("Panel/NpcBustBg/NpcBust/Image").GetComponent<Image>();
            _npcImageGray = transform.Find("Panel/NpcBustBg/NpcBust/Fill").GetComponent<Image>();
            _slider = transform.Find("Panel/Progress").GetComponent<Slider>();
            _npcName = transform.Find("Panel/NpcNameBg/NpcName").GetComponent<Text>();
            _textProgress = transform.Find("Panel/Progress/ProgressText").GetComponent<Text>();
            _textDesc = transform.Find("Panel/DescBg/TextDesc").GetComponent<Text>();
            _textConfirm = transform.Find("Panel/BtnConfirm/Text").GetComponent<Text>();
            _btnConfirm = transform.Find("Panel/BtnConfirm").GetComponent<Button>();
        }


        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            for (int i = 0; i < buttonList.Length; i++)
            {
                string name = buttonList[i].name;
                switch (name)
                {
                    case "BackBtn":
                        buttonList[i].onClick.AddListener(() =>
                        {
                            Close(false);
                        });
                        break;
                }
            }
        }

        protected override void OnAddListener()
        {
            base.OnAddListener();
        }
        protected override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }
    }
}
