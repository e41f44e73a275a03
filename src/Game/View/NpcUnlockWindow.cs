/*
 * Shows a resident window with an NPC's name, description and portrait, filled in by SetData; both
 * the back and confirm buttons just close it.
 */
using Common;
using FindingLoveGame;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    public class NpcUnlockWindow : BaseWindow
    {
        private Text _npcName;
        private Text _desc;

        private Image _image;
        public NpcUnlockWindow()
        {
            selfType = WindowType.NpcUnlockWindow;
            scenesType = ScenesType.Lobby;
            // Resident, so SetData can be called again each time it is shown.
            resident = true;
            resName = "NpcUnlockWindow";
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
            foreach (var item in buttonList)
            {
                string name = item.name;
                switch (name)
                {
                    case "BackBtn":
                    case "BtnConfirm":
                        item.onClick.AddListener(() =>
                        {
                            Close(false);
                        });
                        break;
                }
            }
        }

        public void SetData(string npcName,string desc, string icon2)
        {
            _npcName.text = npcName;
            _desc.text = desc;
            // A null icon name falls back to an empty one; the texture comes from the "npc"
            // bundle, the same one the detail window uses.
            _image.sprite = resLoader.LoadSync<Texture2D>("npc", icon2??"").CreateSprite();
        }
    }
}
