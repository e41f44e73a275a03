/*
 * Popup that shows a special furniture unlock. SetData fills a name, a description and an image
 * loaded from the "jzjj" bundle, the same bundle the special furniture detail window uses for its
 * image. The BtnConfirm button closes it. It is marked resident, unlike the furniture detail
 * windows.
 */
using DG.Tweening;
using FindingLoveGame;
using Hall;
using Common;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    public class SpecialFurnitureUnlockWindow : BaseWindow
    {
        private Text _npcName;
        private Text _desc;
        private Image _image;
        
        public SpecialFurnitureUnlockWindow()
        {
            selfType = WindowType.SpecialFurnitureUnlockWindow;
            scenesType = ScenesType.Lobby;
            resident =  true;
            resName = "SpecialFurnitureUnlockWindow";
            animType = AnimType.Scale;
        }

        protected override void Awake()
        {
            base.Awake();

            _npcName = transform.Find("Panel/NpcNameBg/NpcName").GetComponent<Text>();
            _desc = transform.Find("Panel/DescBg/TextDesc").GetComponent<Text>();
            _image = transform.Find("Panel/NpcBustBg/NpcBust/Image").GetComponent<Image>();
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            foreach (var button in buttonList)
            {
                string buttonName = button.name;
                switch (buttonName)
                {
                    // Matched by the literal name "BtnConfirm" rather than a ButtonName constant.
                    case "BtnConfirm":
                        button.onClick.AddListener(() =>
                        {
                            Close();
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Must be called after Awake has cached the fields. The image is loaded synchronously by
        /// the icon2 name and made into a sprite.
        /// </summary>
        public void SetData(string npcName, string desc, string icon2)
        {
            _npcName.text = npcName;
            _desc.text = desc;
            _image.sprite = resLoader.LoadSync<Texture2D>("jzjj", icon2).CreateSprite();
        }
    }
}
