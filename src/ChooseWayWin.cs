/*
 * Lets the player pick a login route and then hands off to the EnterGameWin window. On enable it
 * shows the WeChat button only when the shared HotSwitch flag is set, and it makes sure the WeChat
 * login component exists. The guest route reuses credentials already held by NetworkFun or
 * registers a visitor over HTTP. The WeChat route sets the shared login type and defers to
 * WeiXinLoginSc, which calls enterGameWin after a successful login.
 */
using Flove;
using FindingLoveGame;
using Game.View;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ChooseWayWin : BaseWindow
{
    private GameObject wxBtn;
    bool entered = false;

    public ChooseWayWin()
    {
        selfType = WindowType.ChooseWayWin;
        scenesType = ScenesType.Lobby;
        resident = false;
        resName = "ChooseWayWin";
        animType = AnimType.Scale;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        wxBtn = transform.Find("Panel/BtnList/WXBtn").gameObject;

        // HotSwitch is set by LoginUIWin from the server's init reply; both branches still call
        // Init, so WeiXinLoginSc is attached either way.
        if (Singleton<OtherDataManager>.Instance.HotSwitch == false)
        {
            wxBtn.SetActive(false);
            WeiXinLoginSc.Init();
        }
        else
        {
            wxBtn.SetActive(true);
            WeiXinLoginSc.Init();
        }
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        foreach (var button in buttonList)
        {
            switch (button.name)
            {
                case "GuestBtn":
                    button.onClick.AddListener(() =>
                    {
                        // CurLoginAcType must be set before EnterGameWin opens, because its
                        // OnEnable reads it to choose the name, banner and icon.
                        EnterGameWin.CurLoginAcType = LoginAcType.Guest;
                        pcLogin();
                    });
                    break;
                case "WXBtn":
                    button.onClick.AddListener(() =>
                    {
                        EnterGameWin.CurLoginAcType = LoginAcType.WeiXin;
                        WeiXinLoginSc.Ins.SendWxLogin(enterGameWin);
                    });
                    break;
                case "AccountBtn":
                    button.onClick.AddListener(() =>
                    {
                        // Only logs the result of CallTest; no login happens on this button.
                        Debug.Log(AllSgltSc.Instance.CallTest());
                    });
                    break;
            }
        }
    }

    private void pcLogin()
    {
        if (NetworkFun.GetIns.CurrRAL != null)
        {
            Debug.Log("自动登录成功:" + NetworkFun.GetIns.CurrRAL.UID);
            enterGameWin();
        }
        else
        {
            AuthLogin keyData = NetworkFun.GetIns.getData();
            // The reply bytes are never read; VisitorRegCallBack treats the reply only as a signal
            // to continue.
            Network.HTTPController.SendHttpReq("visitor-reg", keyData, VisitorRegCallBack);
        }
    }

    private void VisitorRegCallBack(byte[] msg)
    {
        // The flag is set once and never cleared on this instance, so repeated replies open
        // EnterGameWin at most once.
        if (!entered)
        {
            entered = true;
            enterGameWin();
        }
    }

    private void enterGameWin()
    {
        MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.EnterGameWin);
        Close(false);
    }
}
