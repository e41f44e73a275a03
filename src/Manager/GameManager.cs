/*
 * Scene entry component. Start initialises the WeChat controller, loads the CSV game config and
 * opens the login window, giving it a reference to this manager. AfterLogin runs OnInit, which
 * opens the lobby, enables the 2D scene, camera and amphitheater, adds the SoundManager and starts
 * the background music.
 */
using System;
using FindingLoveGame;
using Hall;
using QFramework;
using UnityEngine;

namespace Manager
{
    /// <summary>
    /// 游戏代码入口
    /// </summary>
    public class GameManager : AbstractFindLoveGameController
    {
        public NetStatus status;
        public GameObject TwoD;
        public GameObject Amphitheater;
        public GameObject MainCamera;
        private ISmallAmphitheaterSystem mSmallAmphitheaterSystem;
        private bool isLogin;

        private void Start()
        {
            WeChatController.Instance.Init("YOUR_WECHAT_APP_ID");
            LoadingGameConf.Instance.LoadingCsv();
            var loginUIWin = (LoginUIWin) WindowManager.Instance.OpenWindow(WindowType.LoginUIWin);
            loginUIWin.gm = this;
        }

        public void LoadSaveData(Action call)
        {
            // The callback caches the player system and model in TheGameUtils' static PBS and PBM
            // before call runs; call may be null.
            this.SendCommand(new LoadingCloudDataCommand(status, () =>
            {
                TheGameUtils.PBS = this.GetSystem<IPlayerBaseSystem>();
                TheGameUtils.PBM = this.GetModel<IPlayerBaseModel>();
                call?.Invoke();
            }));
        }

        public void AfterLogin()
        {
            OnInit();
        }

        private void Update()
        {
            // mSmallAmphitheaterSystem is fetched only in OnInit, and isLogin is set last there,
            // so this check stops Update from using the system before then.
            if (isLogin)
            {
                mSmallAmphitheaterSystem.Update();
            }
        }

        private void OnInit()
        {
            TheGameUtils.mReadOnlyGlobalConfigModel = this.GetModel<IReadOnlyGlobalConfigModel>();
            TheGameUtils.init();
            WindowManager.Instance.OpenWindow(WindowType.LobbyWindow);
            TwoD.SetActive(true);
            this.SendCommand<InitTwoDCommand>();
            MainCamera.SetActive(true);
            Amphitheater.SetActive(true);
            mSmallAmphitheaterSystem = this.GetSystem<ISmallAmphitheaterSystem>();
            gameObject.AddComponent<SoundManager>();
            this.SendCommand<PlayBGMusicCommand>();
            isLogin = true;
        }
    }
}
