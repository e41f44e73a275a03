/*
 * Lobby redeem-code window. Awake caches the input field's Text. BackBtn and CancelBtn both close
 * the window, and ExchangeBtn runs Exchange. Exchange only tells empty text from non-empty text
 * and answers each case with a banner tip.
 */
using Base;
using FindingLoveGame;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace Game.View
{
    public class ExchangeWindow : BaseWindow
    {
        private Text _inputText;

        public ExchangeWindow()
        {
            selfType = WindowType.ExchangeWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "ExchangeWindow";
            animType = AnimType.Scale;
        }

        protected override void Awake()
        {
            base.Awake();
            // Reads the Text child of the InputField, which holds what the player typed; if this
            // path does not match the prefab, Find returns null and this line throws.
            _inputText = transform.Find("Panel/InputField/Text").GetComponent<Text>();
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
                        item.onClick.AddListener(() => { Close(false); });
                        break;
                    case "CancelBtn":
                        item.onClick.AddListener(() => { Close(false); });
                        break;
                    case "ExchangeBtn":
                        item.onClick.AddListener(() => { Exchange(); });
                        break;
                }
            }
        }

        private void Exchange()
        {
            if (_inputText.text == string.Empty)
            {
                Debug.Log("空的兑换码");
                CommonUI.Instance.ShowBannerTips("空的兑换码", true, 0.8f, 141);
            }
            else
            {
                // Any non-empty text lands here: the player gets the invalid-code tip and the
                // field's text is cleared.
                Debug.Log("兑换码无效");
                CommonUI.Instance.ShowBannerTips("兑换码无效", true, 0.8f, 141);
                _inputText.text = string.Empty;
            }
        }
    }
}
