// The game's Net code (NetworkFun, HTTPController) against the server stand-in: the password key, the WeChat
// account behind the phone's codes, and the error paths.
using System.Text;
using Flove;
using Network;
using UnityEngine;
using XsJiaSu;

public class NetTests : IDisposable
{
    readonly ServerProcess server = new ServerProcess();
    /// <summary>
    /// The singleton outlives each test, so the constructor clears its accounts.
    /// </summary>
    readonly NetworkFun net = NetworkFun.GetIns;

    public NetTests()
    {
        // A fresh world and no current guest or WeChat account, so every test logs in from
        // nothing.
        World.Fresh();
        (net.CurrRAL, net.CurRWX) = (null, null);
    }

    public void Dispose() => server.Dispose();

    void Wait(Action<NetworkFun.OnCallBack> call)
    {
        // Passes a callback that only sets a flag, then waits for it; the reply itself is not
        // checked.
        bool answered = false;
        call(_ => answered = true);
        World.Until(() => answered);
    }

    [Fact]
    public void ThePasswordOpensOnlyUnderTheKeyOfItsUT()
    {
        RAuthLogin raw = null;
        // Registers a visitor through the raw request, to read the reply's encrypted PWD and its
        // UT.
        HTTPController.SendHttpReq("visitor-reg", net.getData(), b => raw = NetUtilsEx.Deserialize<RAuthLogin>(b));
        World.Until(() => raw != null);
        // The key is the UTF-8 bytes of Md5Sum(loginSalt2 + Md5Sum(loginSalt1 + UT)), so each UT
        // gives its own key.
        byte[] Key(long ut) => Encoding.UTF8.GetBytes(NetUtilsEx.Md5Sum(NetworkSglt.loginSalt2 + NetUtilsEx.Md5Sum(NetworkSglt.loginSalt1 + ut)));
        var pwd = Convert.FromBase64String(raw.PWD);
        // Decrypted, PWD is 12 characters of lowercase letters and digits 2 to 9; under the next
        // UT's key the decryption gives null.
        Assert.Matches("^[a-z2-9]{12}$", Encoding.UTF8.GetString(XXTEA.Decrypt(pwd, Key(raw.UT))));
        Assert.Null(XXTEA.Decrypt(pwd, Key(raw.UT + 1)));
        // Pins Md5Sum to the standard MD5 digest, written in lowercase hex.
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", NetUtilsEx.Md5Sum(""));
    }

    [Fact]
    public void AutoLoginWithAWrongPasswordDoesNotCallBack()
    {
        Wait(net.GuestLogin);
        // The server does not hold this password, so AutoLogin logs the -1 failure and never calls
        // back.
        net.CurrRAL.PWD = "wrong";
        bool called = false;
        net.AutoLogin(_ => called = true);
        Host.Run(1);
        Assert.False(called);
        Assert.Contains("登录失败:-1", World.Log);
    }

    [Fact]
    public void EachWeChatCodeOfOnePhoneGivesTheSameAccount()
    {
        // The codes share the device id before the dash; tryInitCurRWX then restores the stored
        // WeChat account into CurrRAL.
        Wait(cb => net.LoginWX(AndroidJavaObject.DeviceId + "-1", cb));
        var first = net.CurRWX;
        (net.CurrRAL, net.CurRWX) = (null, null);
        Assert.True(net.tryInitCurRWX());
        Assert.Equal((first.UID, first.PWD), (net.CurrRAL.UID, net.CurrRAL.PWD));
        Wait(cb => net.LoginWX(AndroidJavaObject.DeviceId + "-2", cb));
        Assert.Equal(first.UID, net.CurRWX.UID);
        // A code from another device gives another account.
        Wait(cb => net.LoginWX("another-phone-1", cb));
        Assert.NotEqual(first.UID, net.CurRWX.UID);
    }

    [Fact]
    public void AFailedRequestGoesToTheNetworkHandler()
    {
        bool failed = false, called = false;
        // The singleton's CB handler takes failed requests; with the server stopped, the login
        // fails there and its own callback never runs.
        NetworkSglt.GetIns.CB = () => failed = true;
        server.Dispose();
        net.GuestLogin(_ => called = true);
        World.Until(() => failed);
        Assert.False(called);
    }
}
