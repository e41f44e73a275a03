// The account jobs through the game's own Net code (NetworkFun, HTTPController) against the server stand-in.
using System.Text;
using Flove;
using Google.Protobuf;
using Network;
using UnityEngine;
using XsJiaSu;

public class NetTests : IDisposable
{
    readonly ServerProcess server = new ServerProcess();
    readonly NetworkFun net = NetworkFun.GetIns;

    public NetTests()
    {
        World.Fresh();
        net.CurrRAL = null;
        net.CurRWX = null;
    }

    public void Dispose() => server.Dispose();

    IMessage Wait(Action<NetworkFun.OnCallBack> call)
    {
        IMessage got = null;
        bool answered = false;
        call(m => { got = m; answered = true; });
        World.Until(() => answered);
        return got;
    }

    [Fact]
    public void GuestLoginRegistersAndSavesTheAccount()
    {
        var ral = (RAuthLogin)Wait(net.GuestLogin);
        Assert.True(ral.UID > 10000000);
        Assert.Equal(12, ral.PWD.Length);   // decrypted from the server's XXTEA under md5(salt2 + md5(salt1 + UT))
        Assert.Same(ral, net.CurrRAL);
        var saved = net.StrToR(PlayerPrefs.GetString(NetworkFun.GUEST_SAVE_LABEL));
        Assert.Equal(ral, saved);
    }

    [Fact]
    public void ThePasswordOpensOnlyUnderTheKeyOfItsUT()
    {
        RAuthLogin raw = null;
        HTTPController.SendHttpReq("visitor-reg", net.getData(), b => raw = NetUtilsEx.Deserialize<RAuthLogin>(b));
        World.Until(() => raw != null);
        byte[] Key(long ut) => Encoding.UTF8.GetBytes(NetUtilsEx.Md5Sum(NetworkSglt.loginSalt2 + NetUtilsEx.Md5Sum(NetworkSglt.loginSalt1 + ut)));
        var pwd = Convert.FromBase64String(raw.PWD);
        Assert.Matches("^[a-z2-9]{12}$", Encoding.UTF8.GetString(XXTEA.Decrypt(pwd, Key(raw.UT))));
        Assert.Null(XXTEA.Decrypt(pwd, Key(raw.UT + 1)));
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", NetUtilsEx.Md5Sum(""));
    }

    [Fact]
    public void AutoLoginLogsTheSavedAccountIn()
    {
        Wait(net.GuestLogin);
        net.CurrRAL = net.StrToR(PlayerPrefs.GetString(NetworkFun.GUEST_SAVE_LABEL));
        Assert.Equal(1, ((RCode)Wait(net.AutoLogin)).Code);
    }

    [Fact]
    public void AutoLoginWithAWrongPasswordDoesNotCallBack()
    {
        Wait(net.GuestLogin);
        net.CurrRAL.PWD = "wrong";
        bool called = false;
        net.AutoLogin(_ => called = true);
        Host.Run(1);
        Assert.False(called);
        Assert.Contains("登录失败:-1", World.Log);
    }

    [Fact]
    public void WeChatLoginThroughThePhoneGivesTheSameAccountEachTime()
    {
        var wx = new GameObject("WxTarget").AddComponent<WxReceiver>();
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
            .Call("openWechatLogin", "WxTarget", "LoginCallBack");
        World.Until(() => wx.reply != null);
        Assert.StartsWith("0;", wx.reply);
        var first = (RWXLogin)Wait(cb => net.LoginWX(wx.reply.Split(';')[1], cb));
        Assert.StartsWith("微信用户", first.Name);
        Assert.Equal(first.UID, net.CurrRAL.UID);

        net.CurRWX = null;
        Assert.True(net.tryInitCurRWX());
        Assert.Equal(first.UID, net.CurRWX.UID);
        var second = (RWXLogin)Wait(cb => net.LoginWX(AndroidJavaObject.DeviceId + "-99", cb));
        Assert.Equal(first.UID, second.UID);
    }

    class WxReceiver : MonoBehaviour
    {
        public string reply;
        public void LoginCallBack(string msg) => reply = msg;
    }

    IdCard Card(string id, string name = "张三") => new IdCard { Auth = net.GETUserAuth(), Id = id, Name = name };

    [Fact]
    public void RealNameCheckAcceptsValidIdsAndRejectsOthers()
    {
        Wait(net.GuestLogin);
        Assert.Equal(1, ((RCode)Wait(cb => net.RealNameCheck(Card(World.IdNumber(new DateTime(1990, 5, 17))), cb))).Code);
        Assert.Equal(1, ((RCode)Wait(cb => net.RealNameCheck(Card(World.IdNumber(DateTime.Today.AddYears(-10))), cb))).Code);
        var bad = World.IdNumber(new DateTime(1990, 5, 17));
        Assert.Null(Wait(cb => net.RealNameCheck(Card(bad[..17] + (bad[17] == '1' ? '2' : '1')), cb)));
        Assert.Null(Wait(cb => net.RealNameCheck(Card("123"), cb)));
    }

    [Fact]
    public void SaveDataUploadsTheArchiveThatGetArchiveBringsBack()
    {
        Wait(net.GuestLogin);
        net.SaveData("{\"GameData\":\"{\\\"UT\\\":42}\"}");
        World.Until(() => World.Log.Contains("存档上传:1"));
        Archive archive = null;
        HTTPController.SendHttpReq("get-archive", net.GETUserAuth(), b => archive = NetUtilsEx.Deserialize<Archive>(b));
        World.Until(() => archive != null);
        Assert.Equal(1, archive.Code);
        Assert.Equal("{\"GameData\":\"{\\\"UT\\\":42}\"}", archive.Archive_);
    }

    [Fact]
    public void AFailedRequestGoesToTheNetworkHandler()
    {
        bool failed = false;
        NetworkSglt.GetIns.CB = () => failed = true;
        server.Dispose();
        bool called = false;
        net.GuestLogin(_ => called = true);
        World.Until(() => failed);
        Assert.False(called);
    }
}
