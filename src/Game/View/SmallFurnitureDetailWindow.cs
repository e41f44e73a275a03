/*
 * Detail popup for one small furniture piece. Awake caches the icon image and three text fields,
 * and InitData, called by the collection window after opening it, fills them from a SmallFurniture
 * entry; the back button closes it.
 */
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
    public class SmallFurnitureDetailWindow : BaseWindow
    {

        private Image _iconImage;
        private Text _buffDescText;
        private Text _smallFurnitureNameText;
        private Text _descText;
        

        public SmallFurnitureDetailWindow()
        {
            selfType = WindowType.SmallFurnitureDetailWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "SmallFurnitureDetailWindow";
            animType = AnimType.Scale;
        }

        protected override void Awake()
        {
            base.Awake();
            _iconImage = transform.Find("Panel/ContentBg/GoodsImage").GetComponent<Image>();
            _buffDescText = transform.Find("Panel/BuffBg/BuffText").GetComponent<Text>();
            _smallFurnitureNameText = transform.Find("Panel/NpcNameBg/NpcName").GetComponent<Text>();
            _descText = transform.Find("Panel/DescBg/DescText").GetComponent<Text>();
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            foreach (var button in buttonList)
            {
                string buttonName = button.name;
                switch (buttonName)
                {
                    case ButtonName.BackBtn:
                        button.onClick.AddListener(() =>
                        {
                            Close();
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Writes to the fields cached in Awake. The icon is loaded synchronously from the
        /// "xiaowujian" bundle by the entry's Icon name and turned into a sprite; the buff text,
        /// name and description are copied as they are.
        /// </summary>
        public void InitData(SmallFurniture tmpInfo)
        {
            _iconImage.sprite = resLoader.LoadSync<Texture2D>("xiaowujian", tmpInfo.Icon).CreateSprite();
            _buffDescText.text = tmpInfo.BuffDesc;
            _smallFurnitureNameText.text = tmpInfo.Name;
            _descText.text = tmpInfo.Desc;
        }

    }
}
