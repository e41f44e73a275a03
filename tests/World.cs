// A fresh engine world in a temporary data folder (its log kept in Log), and frames run until something
// has happened.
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
        return dir;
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
