/*
 * Runs the launch login sequence and finally hands control to the game manager. On enable it sends
 * an init request. The reply sets the shared HotSwitch flag by comparing a server version value
 * with the local one. Stored WeChat or guest credentials are then restored, and the last login
 * type from PlayerPrefs picks the route: register a visitor, log in through WeChat, or enter
 * directly. EnterGame, also called by EnterGameWin and RealNameWin through the static Ins, loads
 * save data if needed and applies the real-name and play-time gate. realEnter then stores the
 * login type for the next launch.
 */
using Flove;
using FindingLoveGame;
using Game.View;
using Google.Protobuf;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using XsJiaSu;

//逻辑操作  首次进入游戏判断
public class LoginUIWin : BaseWindow
{
    /// <summary>
    /// Set in init and cleared in OnDisable; other windows reach EnterGame only through it.
    /// </summary>
    public static LoginUIWin Ins;
    public static readonly string LAST_LOGIN_TYPE_LB = "LAST_LOGIN_TYPE_LB";
    private Text versionText;
    /// <summary>
    /// Must be assigned before EnterGame runs; realEnter clears it after the hand-off.
    /// </summary>
    public Manager.GameManager gm;

    public LoginUIWin()
    {
        selfType = WindowType.LoginUIWin;
        scenesType = ScenesType.Lobby;
        resident = false;
        resName = "LoginUI";
        animType = AnimType.None;
        openAudio = OpenAudio.Open;
        closeAudio = CloseAudio.Open;
    }

    protected override void Awake()
    {
        base.Awake();
        versionText = transform.Find("Version").GetComponent<Text>();
        versionText.text = "版本号：" + this.GetSystem<IVersionSystem>().UpdateVersion();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_1", true);
        this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_1", true);
        Init init = new Init();
        init.Ut = NetworkFun.GetIns.getUT();
        // For a non-negative Ut the value stays within 397..1273; for example, Ut 1000 gives 1000
        // % 877 = 123, plus 397 = 520.
        init.Magic = init.Ut % 877 + 397;
        Network.HTTPController.SendHttpReq("init", init, initCallBack);
    }

    private void initCallBack(byte[] msg)
    {
        RInit rInit = NetUtilsEx.Deserialize<RInit>(msg);
        Log.I(rInit.Code);

        Log.I(rInit.Values["iosAV"]);

        // Equal versions turn HotSwitch off, which hides the WeChat button in ChooseWayWin and
        // skips the real-name gate in afterLoad.
        if (rInit.Values["iosAV"] == this.GetSystem<IVersionSystem>().UpdateVersion())
        {
            Singleton<OtherDataManager>.Instance.HotSwitch = false;
        }
        else
        {
            Singleton<OtherDataManager>.Instance.HotSwitch = true;
        }
        
        onConnect();
    }


    private void onConnect()
    {
        // Stored WeChat credentials take priority; the guest save under GUEST_SAVE_LABEL is read
        // only when none are found, and an empty string means no save.
        if (NetworkFun.GetIns.tryInitCurRWX())
        {
            Debug.Log("本地已有微信UID：" + NetworkFun.GetIns.CurRWX.UID);
        }
        else
        {
            //获取本地 存档
            string uid = PlayerPrefs.GetString(NetworkFun.GUEST_SAVE_LABEL, "");
            if (uid != "")
            {
                NetworkFun.GetIns.CurrRAL = NetworkFun.GetIns.StrToR(uid);
                Debug.Log("本地已有游客UID：" + NetworkFun.GetIns.CurrRAL.UID + "\n)");
            }
            else
            {
                Debug.Log("存档无UID：");
            }
        }

        init();
    }


    private void init()
    {
        Ins = this;
        // GetInt returns 0 for a missing key, so a first launch reads NoType.
        EnterGameWin.CurLoginAcType = (LoginAcType)PlayerPrefs.GetInt(LAST_LOGIN_TYPE_LB);

        Log.I(EnterGameWin.CurLoginAcType);

        switch (EnterGameWin.CurLoginAcType)
        {
            case LoginAcType.NoType:
                // A first launch is treated as a guest: a visitor account is registered, and its
                // reply continues in VisitorRegCallBack.
                EnterGameWin.CurLoginAcType = LoginAcType.Guest;
                AuthLogin keyData = NetworkFun.GetIns.getData();
                
                Network.HTTPController.SendHttpReq("visitor-reg", keyData, VisitorRegCallBack);
                break;
            case LoginAcType.WeiXin:
                Debug.Log("打开微信");
                WeiXinLoginSc.Init();
                // On success the player confirms in EnterGameWin rather than entering directly.
                WeiXinLoginSc.Ins.SendWxLogin(toOpenEnterGameWin);
                break;
            case LoginAcType.Guest:
                pcLogin();
                break;
            case LoginAcType.CellPhone:
                // This type gets no automatic login, and the window stays open.
                break;
        }
    }

  
    private void VisitorRegCallBack(byte[] msg)
    {
        RAuthLogin recvRALMsg = NetUtilsEx.Deserialize<RAuthLogin>(msg);
        // The key is MD5(salt2 + MD5(salt1 + UT)), and its bytes in the default encoding form the
        // XXTEA key.
        string key = NetUtilsEx.Md5Sum(NetworkSglt.loginSalt2 + NetUtilsEx.Md5Sum(NetworkSglt.loginSalt1 + recvRALMsg.UT));
        var pwd = System.Convert.FromBase64String(recvRALMsg.PWD);
        var pk = System.Text.Encoding.Default.GetBytes(key);
        var pwdStr = System.Text.Encoding.Default.GetString(XXTEA.Decrypt(pwd, pk));
        // PWD arrives Base64-encoded and encrypted; it is replaced with the decrypted text before
        // the record is stored.
        recvRALMsg.PWD = pwdStr;
        NetworkFun.GetIns.setRAuthLogin(recvRALMsg);

        // Enters only if NetworkFun now holds credentials; otherwise it just logs.
        pcLogin();
    }

    private void pcLogin()
    {
        //进入游戏
        if (NetworkFun.GetIns.CurrRAL != null)
        {
            Debug.Log("自动登录成功:" + NetworkFun.GetIns.CurrRAL.UID);
            EnterGame();
        }
        else
        {
            Debug.Log("本地没有存档");
        }
    }


    private void toOpenEnterGameWin()
    {
        MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.EnterGameWin);
    }


    protected override void OnDisable()
    {
        base.OnDisable();
        Ins = null;
    }

    public void EnterGame()
    {
        Log.I("entergame");
        // A null PBM means save data is not loaded yet, so gm loads it first and afterLoad runs
        // from its callback.
        if (TheGameUtils.PBM == null)
        {
            gm.LoadSaveData(() => { afterLoad(); });
        }
        else
        {
            afterLoad();
        }
    }


    void afterLoad()
    {
        // The real-name check is skipped when HotSwitch is off and, in the other branch, for
        // guests.
        if (Singleton<OtherDataManager>.Instance.HotSwitch == false)
        {
            realEnter();
        }
        else
        {
            Debug.Log($"In-afterLoad:{EnterGameWin.CurLoginAcType}");

            if (EnterGameWin.CurLoginAcType == LoginAcType.Guest)
            {
                Debug.Log("In-Test");
                realEnter();
                return;
            }

            Debug.Log($"实名认证：{TheGameUtils.PBM.RealNameStatus.Value}");
            RealNameType realType = (RealNameType)TheGameUtils.PBM.RealNameStatus.Value;
            // Status values other than the three listed leave the player on this screen.
            switch (realType)
            {
                case RealNameType.NotCheck:
                    MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.RealNameWin);
                    break;
                case RealNameType.Child:
                    //分割时间
                    System.DayOfWeek week = System.DateTime.Now.DayOfWeek;
                    // 未成年人只可在每周五 / 周六 / 周日，以及法定节假日每天20--21点 登入游戏
                    if ((week == System.DayOfWeek.Friday || week == System.DayOfWeek.Saturday ||
                         week == System.DayOfWeek.Sunday) && System.DateTime.Now.Hour == 20)
                    {
                        realEnter();
                    }
                    else
                    {
                        MonoSingleton<WindowManager>.Instance.ShowTips(TheGameUtils.TIP_WIN_NAME,
                            "未成年人只可在每周五/周六/周日，以及法定节假日每20时-21时登入游戏", () =>
                            {
                                // Dismissing the tip sends the player back to EnterGameWin.
                                MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.EnterGameWin);
                                MonoSingleton<WindowManager>.Instance.CloseWindow(WindowType.TipsWindow);
                            });
                    }

                    break;
                case RealNameType.Adult:
                    realEnter();
                    break;
            }
        }
    }

    void realEnter()
    {
        Log.I("realenter: {0}", EnterGameWin.CurLoginAcType);
        // Stored so that init takes the same route on the next launch.
        PlayerPrefs.SetInt(LAST_LOGIN_TYPE_LB, (int)EnterGameWin.CurLoginAcType);

        Close(false);
        gm.AfterLogin();
        // After this, EnterGame on this instance would need gm assigned again.
        gm = null;
    }
}
