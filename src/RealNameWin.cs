/*
 * Collects the player's ID number and name, checks them with the server, and records whether the
 * player counts as adult or minor before resuming entry through LoginUIWin. The request is signed
 * from NetworkFun's stored UID and password. On a success code, the birth year is read from the ID
 * number, the age is derived from the local clock, and the result is written to the player model,
 * which is loaded first when missing. The back button resets the network and returns to
 * ChooseWayWin.
 */
using Flove;
using FindingLoveGame;
using Game.View;
using Google.Protobuf;
using QFramework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RealNameWin : BaseWindow
{
    private Button SubmitBtn;

    /// <summary>
    /// Kept between the request and its reply so the callback can read the submitted ID number.
    /// </summary>
    public IdCard tempIdCard;

    public RealNameWin()
    {
        selfType = WindowType.RealNameWin;
        scenesType = ScenesType.Lobby;
        resident = false;
        resName = "RealNameWin";
        animType = AnimType.Scale;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        foreach (var button in buttonList)
        {
            switch (button.name)
            {
                case "SubmitBtn":
                    SubmitBtn = button;
                    button.onClick.AddListener(onClk);
                    break;
                case "BackBtn":
                    button.onClick.AddListener(() =>
                    {
                        Close(false);
                        // ChooseWayWin opens only after the reset completes.
                        NetworkSglt.GetIns.ResetNetwork(
                            () => { MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.ChooseWayWin); });
                    });
                    break;
            }
        }
    }

    private void onClk()
    {
        tempIdCard = new IdCard();
        UserAuth userAuth = new UserAuth();
        userAuth.UT = NetworkFun.GetIns.getUT();
        userAuth.UID = NetworkFun.GetIns.CurrRAL.UID;
        // The hash mixes salt1, the stored password, the request timestamp and the UID in that
        // order, so the password itself is not sent.
        userAuth.PWD = NetUtilsEx.Md5Sum
            (NetworkSglt.loginSalt1 +
             NetworkFun.GetIns.CurrRAL.PWD +
             userAuth.UT +
             NetworkFun.GetIns.CurrRAL.UID);
        tempIdCard.Auth = userAuth;
        tempIdCard.Id = transform.Find("Panel/IdInput").GetComponent<InputField>().text;
        tempIdCard.Name = transform.Find("Panel/NameInput").GetComponent<InputField>().text;

        // An empty field skips the request; idRec(null) only shows the error banner.
        if (tempIdCard.Id == "" || tempIdCard.Name == "")
        {
            idRec(null);
        }
        else
        {
            Network.HTTPController.SendHttpReq("cid-check", tempIdCard, realNameCallBack);
        }
    }
    
    private void realNameCallBack(byte[] msg)
    {
        RCode res = NetUtilsEx.Deserialize<RCode>(msg);
        // Any code other than 1 means the check was rejected, and the window stays open.
        if (res.Code != 1)
        {
            Debug.Log("返回的Code是" + res.Code);
            MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("请填写正确身份信息");
            return;
        }

        //通过本地时间差计算未成年人
        int birthYear = int.Parse(tempIdCard.Id.Substring(6, 4));
        int nowYear = System.DateTime.Now.Year;
        // Age is the difference in years only, so the birthday within the year is ignored.
        int age = nowYear - birthYear;

        //没有个人数据进行二次拉取
        if (TheGameUtils.PBM == null)
        {
            // The command loads cloud data, fills the shared PBS and PBM, and replays this
            // callback with the same reply, which then takes the else branch.
            this.SendCommand(new LoadingCloudDataCommand(NetStatus.Online, () =>
            {
                TheGameUtils.PBS = this.GetSystem<IPlayerBaseSystem>();
                TheGameUtils.PBM = this.GetModel<IPlayerBaseModel>();
                realNameCallBack(msg);
            }));
            return;
        }
        else
        {
            // The comparison is strict: a difference of 19 gives Adult, while exactly 18 gives
            // Child.
            TheGameUtils.PBM.RealNameStatus.Value = age > 18 ? (int)RealNameType.Adult : (int)RealNameType.Child;
        }

        MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("实名认证成功！");

        // afterLoad then reads the new status to let the player in or apply the minor time gate.
        LoginUIWin.Ins.EnterGame();
        Close(false);
    }

    //存档设置
    private void idRec(IMessage msg)
    {
        // Uses the same age rule as realNameCallBack, but loads missing data through LoginUIWin's
        // gm before retrying.
        if (msg != null)
        {
            //通过本地时间差计算未成年人
            int birthYear = int.Parse(tempIdCard.Id.Substring(6, 4));
            int nowYear = System.DateTime.Now.Year;
            int age = nowYear - birthYear;
            if (TheGameUtils.PBM == null)
            {
                LoginUIWin.Ins.gm.LoadSaveData(() => idRec(msg));
                return;
            }
            TheGameUtils.PBM.RealNameStatus.Value = age > 18 ? (int)RealNameType.Adult : (int)RealNameType.Child;
            LoginUIWin.Ins.EnterGame();
            Close(false);
        }
        else
        {
            MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("请填写正确身份信息");
        }
    }
}
