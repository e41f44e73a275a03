// A fresh engine world in a temporary data folder (its log kept in Log) with the game's static state as a new
// start of the app has it, and frames run until something has happened.
using System.Collections;
using System.Reflection;
using UnityEngine;

public static class World
{
    public static readonly List<string> Log = new List<string>();

    public static string Fresh()
    {
        var dir = Path.Combine(Path.GetTempPath(), "flg-tests-" + Guid.NewGuid().ToString("N"));
        Host.Reset(dir);
        Log.Clear();
        Host.Output = Log.Add;
        NewProcess();
        return dir;
    }

    /// <summary>The game's statics as a new process has them: no architecture (models, systems, type events), no
    /// player data or account, no listener on the message hub, no tween.</summary>
    public static void NewProcess()
    {
        const BindingFlags any = BindingFlags.Static | BindingFlags.NonPublic;
        typeof(FindingLoveGame.FindingLoveGame).BaseType.GetField("mArchitecture", any).SetValue(null, null);
        (TheGameUtils.PBM, TheGameUtils.PBS) = (null, null);
        ((IDictionary)typeof(Common.EventManager.EventManager).GetField("listeners", any).GetValue(null)).Clear();
        (NetworkFun.GetIns.CurrRAL, NetworkFun.GetIns.CurRWX) = (null, null);
        DG.Tweening.DOTween.KillAll();
    }

    /// <summary>Runs frames until the condition holds (at most 10 s of game time).</summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Host.Frame();
        Assert.True(done(), "timed out; log:\n" + string.Join("\n", Log));
    }

    /// <summary>A valid 18-digit resident ID number of someone born on that day.</summary>
    public static string IdNumber(DateTime birth)
    {
        var id = "110101" + birth.ToString("yyyyMMdd") + "123";
        int sum = 0;
        for (int i = 0; i < 17; i++) sum += (id[i] - '0') * ((1 << (17 - i)) % 11);
        return id + "10X98765432"[sum % 11];
    }
}
