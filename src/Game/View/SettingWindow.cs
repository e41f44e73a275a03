/*
 * Settings dialog that shows and flips two on/off switches, sound effects and music, stored in the
 * game model as 0 or 1. Awake caches two indicator objects per switch. OnEnable copies both model
 * values into local fields and shows the matching indicator. Each toggle method writes the flipped
 * value back to the model and swaps the indicators. Three buttons per switch route to the toggles,
 * while other buttons close the dialog, open the exchange window or open an agreement page in the
 * browser.
 */
using FindingLoveGame;
using Common.EventManager;
using UnityEngine;
using System;
using DG.Tweening;
using QFramework;
using Random = UnityEngine.Random;

namespace Game.View
{
    public class SettingWindow : BaseWindow
    {
        
        /// <summary>
        /// Indicator shown while music is on (value 1); _musicKey1 is its counterpart shown while
        /// music is off (value 0). The sound pair follows the same rule.
        /// </summary>
        private Transform _musicKey;
        private Transform _musicKey1;
        private Transform _soundKey;
        private Transform _soundKey1;
        /// <summary>
        /// Local copies of the model's switch values, refreshed on every enable and kept in step by
        /// the toggle methods, which branch on them instead of rereading the model.
        /// </summary>
        private int _musicValue;
        private int _soundValue;
        private IGameModel mGameModel;
        
        protected override void Awake()
        {
            base.Awake();
            // The model is fetched here, before OnEnable reads from it. The four paths must match
            // the prefab hierarchy, since the SetActive calls dereference whatever Find returns.
            mGameModel = this.GetModel<IGameModel>();
            _musicKey = transform.Find("Panel/Box/Music/MusicBtn/MusicOnOff");
            _musicKey1 = transform.Find("Panel/Box/Music/MusicBtn/MusicOnOff1");
            _soundKey = transform.Find("Panel/Box/Sound/SoundBtn/SoundOnOff");
            _soundKey1 = transform.Find("Panel/Box/Sound/SoundBtn/SoundOnOff1");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The model is reread on each enable, so changes made while the window was hidden show
            // up. Only 0 and 1 are mapped; any other stored value leaves both indicators as they
            // were.
            _soundValue = mGameModel.SFXSwitch.Value;
            _musicValue = mGameModel.MusicSwitch.Value;
            if (_soundValue==0)
            {
                _soundKey.gameObject.SetActive(false);
                _soundKey1.gameObject.SetActive(true);
            }
            else if (_soundValue==1)
            {
                _soundKey.gameObject.SetActive(true);
                _soundKey1.gameObject.SetActive(false);
            }
            if (_musicValue==0)
            {
                _musicKey.gameObject.SetActive(false);
                _musicKey1.gameObject.SetActive(true);
            }
            else if (_musicValue==1)
            {
                _musicKey.gameObject.SetActive(true);
                _musicKey1.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fixed window metadata read by the window framework: its type key, the lobby scene,
        /// non-resident, the prefab name and a scale animation.
        /// </summary>
        public SettingWindow()
        {
            selfType = WindowType.SettingWindow;
            scenesType = ScenesType.Lobby;
            resident = false;
            resName = "SettingWindow";
            animType = AnimType.Scale;
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            // Buttons are matched by GameObject name, so renaming one in the prefab drops its
            // handler without any error.
            foreach (var button in buttonList)
            {
                string buttonName = button.name;
                switch (buttonName)
                {
                    case ButtonName.BackBtn://返回按钮
                        button.onClick.AddListener(() =>
                        {
                            Close();
                            // The banner call runs after Close, with false passed as its
                            // visibility.
                            this.GetSystem<IADSystem>().ShowBannerAdForVisibility(false);
                        });
                        break;
                    case ButtonName.CDKBtn://点击兑换
                        button.onClick.AddListener(() =>
                        {
                            MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.ExchangeWindow);
                        });
                        break;
                    // The outer button and both indicators all toggle sound, so a tap on any of
                    // them flips it; the music cases below do the same.
                    case "SoundBtn":
                        button.onClick.AddListener(() =>
                        {
                            SoundOnOff();
                        });
                        break;
                    case "SoundOnOff":
                        button.onClick.AddListener(() =>
                        {
                            SoundOnOff();
                        });
                        break;
                    case "SoundOnOff1":
                        button.onClick.AddListener(() =>
                        {
                            SoundOnOff();
                        });
                        break;
                    case "MusicBtn":
                        button.onClick.AddListener(() =>
                        {
                            MusicOnOff();
                        });
                        break;
                    case "MusicOnOff":
                        button.onClick.AddListener(() =>
                        {
                            MusicOnOff();
                        });
                        break;
                    case "MusicOnOff1":
                        button.onClick.AddListener(() =>
                        {
                            MusicOnOff();
                        });
                        break;
                    
                    // Both agreement buttons log a message and open the same web address through
                    // Application.OpenURL.
                    case "PrivacyBtn":
                        button.onClick.AddListener(() =>
                        {
                            UnityEngine.Debug.Log("跳转隐私条款网站");
                            Application.OpenURL("https://www.torraren.example/Agreement.html");
                        });
                        break;
                    case "UserBtn":
                        button.onClick.AddListener(() =>
                        {
                            UnityEngine.Debug.Log("跳转用户协议网站");
                            Application.OpenURL("https://www.torraren.example/Agreement.html");
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Any value other than 1 counts as off, so the toggle turns it on. For example, 1 becomes
        /// 0 and shows SoundOnOff1, while 0 becomes 1 and shows SoundOnOff. The model and the local
        /// copy are set together so the next tap branches correctly.
        /// </summary>
        private void SoundOnOff()
        {
            if (_soundValue == 1)
            {
                mGameModel.SFXSwitch.Value = 0;
                _soundValue = 0;
                _soundKey.gameObject.SetActive(false);
                _soundKey1.gameObject.SetActive(true);
            }
            else
            {
                mGameModel.SFXSwitch.Value = 1;
                _soundValue = 1;
                _soundKey.gameObject.SetActive(true);
                _soundKey1.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Same flip as SoundOnOff, applied to MusicSwitch and the music indicators.
        /// </summary>
        private void MusicOnOff()
        {
            if (_musicValue == 1)
            {
                
                mGameModel.MusicSwitch.Value = 0;
                _musicValue = 0;
                _musicKey.gameObject.SetActive(false);
                _musicKey1.gameObject.SetActive(true);
            }
            else
            {
                mGameModel.MusicSwitch.Value = 1;
                _musicValue = 1;
                _musicKey.gameObject.SetActive(true);
                _musicKey1.gameObject.SetActive(false);
            }
        } 
    }
}
