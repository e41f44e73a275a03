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

    static List<(FieldInfo field, object value, object[] items)> statics;

    /// <summary>The statics of the game and of the libraries' stand-ins as a new process has them: every static
    /// field back to its value after its type's static constructor, every static collection to its first
    /// contents (taken once, before any test ran the game).</summary>
    public static void NewProcess()
    {
        statics ??= Snapshot();
        var server = NetworkSglt.ServerUrl;
        foreach (var (field, value, items) in statics)
        {
            if (!field.IsInitOnly) field.SetValue(null, value);
            if (items == null) continue;
            if (value is Array array) items.CopyTo(array, 0);
            else if (value is IDictionary map) { map.Clear(); foreach (DictionaryEntry e in items) map.Add(e.Key, e.Value); }
            else { ((IList)value).Clear(); foreach (var item in items) ((IList)value).Add(item); }
        }
        NetworkSglt.ServerUrl = server; // the server stand-in this test started
    }

    static List<(FieldInfo, object, object[])> Snapshot()
    {
        const BindingFlags any = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        var types = new[] { typeof(TheGameUtils).Assembly, typeof(QFramework.ResLoader).Assembly }
            .SelectMany(a => a.GetTypes()).Where(t => t.Namespace?.StartsWith("UnityEngine") != true).ToList();
        var closed = types.Where(t => !t.ContainsGenericParameters).ToList();
        foreach (var generic in types.Where(t => t.IsGenericTypeDefinition && t.GetGenericArguments().Length == 1 && t.GetFields(any).Length > 0))
            foreach (var arg in types.Where(t => !t.ContainsGenericParameters))
                try { closed.Add(generic.MakeGenericType(arg)); } catch (ArgumentException) { }
        var list = new List<(FieldInfo, object, object[])>();
        foreach (var type in closed)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (var f in type.GetFields(any).Where(f => !f.IsLiteral))
            {
                var v = f.GetValue(null);
                object[] items = v is Array a ? a.Cast<object>().ToArray()
                    : v is IDictionary d ? d.Keys.Cast<object>().Select(k => (object)new DictionaryEntry(k, d[k])).ToArray()
                    : v is IList l ? l.Cast<object>().ToArray() : null;
                list.Add((f, v, items));
            }
        }
        return list;
    }

    /// <summary>A fresh world whose save holds the given keys, the tutorial off unless asked for.</summary>
    public static void Save(string keys, bool guide = false)
    {
        Fresh();
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "SaveData.es3"), "{" + keys + "}");
        if (!guide) PlayerPrefs.SetInt("closeGuide", 1);
    }

    /// <summary>A new start of the app on the data folder as it is, up to the lobby after the login.</summary>
    public static void Restart()
    {
        NewProcess();
        Host.StartScene("Lobby");
        Until(() => GameObject.Find("UIRoot/workstation/LobbyWindow") != null);
    }

    public static void Lobby(string keys)
    {
        Save(keys);
        Restart();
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
