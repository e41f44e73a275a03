/*
 * Shows the confirmation screen for the login route chosen earlier and starts the game on request.
 * The static CurLoginAcType is shared state written by ChooseWayWin and LoginUIWin and read here
 * to pick the player name, a banner and a default avatar from ICON_URL. The Start button hands off
 * to LoginUIWin.Ins.EnterGame, so LoginUIWin must still be enabled. The Exit button returns to
 * ChooseWayWin.
 */
using System.Collections.Generic;
using FindingLoveGame;
using Game.View;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// LoginUIWin stores these values as ints in PlayerPrefs, so each member keeps its explicit number
/// rather than its position.
/// </summary>
public enum LoginAcType
{
    NoType = 0,
    WeiXin = 3,
    Guest = 1,
    CellPhone = 2,
}

public class EnterGameWin : BaseWindow
{
    public static LoginAcType CurLoginAcType;

    /// <summary>
    /// Maps every LoginAcType member to an avatar texture name; a value outside the four would make
    /// the indexer in OnEnable throw KeyNotFoundException.
    /// </summary>
    private Dictionary<int, string> ICON_URL = new Dictionary<int, string>();

    public EnterGameWin()
    {
        selfType = WindowType.EnterGameWin;
        scenesType = ScenesType.Lobby;
        resident = false;
        resName = "EnterGameWin";
        animType = AnimType.Scale;
        ICON_URL.Add((int)LoginAcType.Guest, "denglu_icon3");
        ICON_URL.Add((int)LoginAcType.CellPhone, "denglu_icon5");
        ICON_URL.Add((int)LoginAcType.WeiXin, "denglu_icon4");
        // NoType shares the WeChat icon.
        ICON_URL.Add((int)LoginAcType.NoType, "denglu_icon4");
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        var nameTxt = transform.Find("Panel/NameTxt").GetComponent<Text>();
        // NoType sets no name and shows no banner, only the default avatar.
        switch (CurLoginAcType)
        {
            case LoginAcType.WeiXin:
                nameTxt.text = NetworkFun.GetIns.CurRWX.Name;
                break;
            case LoginAcType.Guest:
                MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("登入成功");
                break;
            case LoginAcType.CellPhone:
                MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("手机登入成功");
                break;
        }

        Debug.Log(CurLoginAcType);
        // 设置默认头像
        transform.Find("Panel/IcoImg").GetComponent<Image>().sprite = TextureExtensions.CreateSprite(resLoader.LoadSync<Texture2D>(
            "login", ICON_URL[(int)CurLoginAcType] ?? ""));
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        foreach (var button in buttonList)
        {
            switch (button.name)
            {
                case "StartBtn":
                    button.onClick.AddListener(() =>
                    {
                        toEnter();
                        // The window closes right away, while EnterGame may finish later once save
                        // data has loaded.
                        Close(false);
                    });
                    break;
                case "ExitBtn":
                    button.onClick.AddListener(() =>
                    {
                        Close(false);
                        MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.ChooseWayWin);
                    });
                    break;
            }
        }
    }

    private void onClkEnter()
    {
        // Runs the login again for the current type: WeChat calls toEnter after the SDK login
        // succeeds, guest goes through pcLogin, and other types do nothing.
        switch (CurLoginAcType)
        {
            case LoginAcType.WeiXin:
                WeiXinLoginSc.Ins.SendWxLogin(toEnter); //微信登录
                break;
            case LoginAcType.Guest:
                pcLogin();
                break;
        }
    }

    void toEnter()
    {
        // Ins is set in LoginUIWin.init and cleared in its OnDisable, so this throws
        // NullReferenceException once that window is disabled.
        LoginUIWin.Ins.EnterGame();
    }


    private void pcLogin()
    {
        // Stored guest credentials lead to an auto-login and missing ones to a fresh guest login;
        // both reach toEnter only from their callbacks.
        if (NetworkFun.GetIns.CurrRAL != null)
        {
            NetworkFun.GetIns.AutoLogin(msg =>
            {
                Debug.Log("自动登录成功:" + NetworkFun.GetIns.CurrRAL.UID);
                toEnter();
            });
        }
        else
        {
            NetworkFun.GetIns.GuestLogin(msg => { toEnter(); });
        }
    }
}
