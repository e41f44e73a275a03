using System;
using System.Text;
using Flove;
using Google.Protobuf;
using Network;
using UnityEngine;
using XsJiaSu;

/// <summary>
/// The player's account on the game server: guest registration and login, WeChat login, real-name check and
/// the archive upload. The guest account is kept in PlayerPrefs under GUEST_SAVE_LABEL, the WeChat one under
/// WX_SAVE_LABEL, as the message's JSON with the password in plain text. Callbacks run on the main thread
/// when the server has answered; a failed request goes to NetworkSglt.CB.
/// </summary>
public class NetworkFun
{
    public const string GUEST_SAVE_LABEL = "save";
    public const string WX_SAVE_LABEL = "wxsave";

    public delegate void OnCallBack(IMessage msg);

    public static NetworkFun GetIns => Singleton<NetworkFun>.Instance;

    //当前账号 (null: 没有账号)
    public RAuthLogin CurrRAL { get; set; }

    //当前微信账号
    public RWXLogin CurRWX { get; set; }

    // Server time minus local time, from the last "init" answer.
    private long utOffset;

    public long getUT()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + utOffset;
    }

    public void Init(OnCallBack callBack)
    {
        Flove.Init init = new Flove.Init();
        init.Ut = getUT();
        init.Magic = init.Ut % 877 + 397;
        HTTPController.SendHttpReq("init", init, msg =>
        {
            RInit rInit = NetUtilsEx.Deserialize<RInit>(msg);
            if (rInit.Values.TryGetValue("ut", out string ut))
            {
                utOffset = long.Parse(ut) - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }

            callBack?.Invoke(rInit);
        });
    }

    //游客注册数据
    public AuthLogin getData()
    {
        AuthLogin data = new AuthLogin();
        data.Ut = getUT();
        data.Magic = data.Ut % 877 + 397;
        return data;
    }

    //当前账号的验证数据
    public UserAuth GETUserAuth()
    {
        UserAuth auth = new UserAuth();
        auth.UT = getUT();
        auth.UID = CurrRAL.UID;
        auth.PWD = NetUtilsEx.Md5Sum(NetworkSglt.loginSalt1 + CurrRAL.PWD + auth.UT + auth.UID);
        return auth;
    }

    //游客注册 + 登录
    public void GuestLogin(OnCallBack callBack)
    {
        HTTPController.SendHttpReq("visitor-reg", getData(), msg =>
        {
            RAuthLogin ral = NetUtilsEx.Deserialize<RAuthLogin>(msg);
            ral.PWD = openPwd(ral.PWD, ral.UT);
            setRAuthLogin(ral);
            callBack?.Invoke(ral);
        });
    }

    //已有账号登录
    public void AutoLogin(OnCallBack callBack)
    {
        if (CurrRAL == null)
        {
            Debug.Log("本地没有存档");
            return;
        }

        HTTPController.SendHttpReq("login", GETUserAuth(), msg =>
        {
            RCode res = NetUtilsEx.Deserialize<RCode>(msg);
            if (res.Code == 1)
            {
                callBack?.Invoke(res);
            }
            else
            {
                Debug.Log("登录失败:" + res.Code);
            }
        });
    }

    //微信授权码登录
    public void LoginWX(string code, OnCallBack callBack)
    {
        WXLogin wx = new WXLogin();
        wx.Code = code;
        HTTPController.SendHttpReq("wx-login", wx, msg =>
        {
            RWXLogin rwx = NetUtilsEx.Deserialize<RWXLogin>(msg);
            rwx.PWD = openPwd(rwx.PWD, rwx.UT);
            PlayerPrefs.SetString(WX_SAVE_LABEL, JsonFormatter.Default.Format(rwx));
            tryInitCurRWX();
            callBack?.Invoke(rwx);
        });
    }

    //读取本地微信账号
    public bool tryInitCurRWX()
    {
        string save = PlayerPrefs.GetString(WX_SAVE_LABEL, "");
        if (save == "")
        {
            return false;
        }

        CurRWX = JsonParser.Default.Parse<RWXLogin>(save);
        CurrRAL = new RAuthLogin { UID = CurRWX.UID, UT = CurRWX.UT, PWD = CurRWX.PWD };
        return true;
    }

    //上传存档
    public void SaveData(string json)
    {
        if (CurrRAL == null)
        {
            Debug.Log("无账号, 存档未上传");
            return;
        }

        SaveArchive save = new SaveArchive();
        save.Auth = GETUserAuth();
        save.Archive = json;
        HTTPController.SendHttpReq("save-archive", save, msg =>
        {
            Debug.Log("存档上传:" + NetUtilsEx.Deserialize<RCode>(msg).Code);
        });
    }

    public RAuthLogin StrToR(string str)
    {
        return JsonParser.Default.Parse<RAuthLogin>(str);
    }

    public void setRAuthLogin(RAuthLogin ral)
    {
        CurrRAL = ral;
        PlayerPrefs.SetString(GUEST_SAVE_LABEL, JsonFormatter.Default.Format(ral));
    }

    // The password comes as base64(XXTEA(password)) under the key md5(salt2 + md5(salt1 + UT)).
    private static string openPwd(string pwd, long ut)
    {
        string key = NetUtilsEx.Md5Sum(NetworkSglt.loginSalt2 + NetUtilsEx.Md5Sum(NetworkSglt.loginSalt1 + ut));
        return Encoding.UTF8.GetString(XXTEA.Decrypt(Convert.FromBase64String(pwd), Encoding.UTF8.GetBytes(key)));
    }
}
