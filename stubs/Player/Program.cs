// The console stand-in for the Unity player: starts a scene (built by the Host from scenes/<Scene>.txt, in the
// view format of UnityEngine.Views), runs frames and reads typed commands from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        int dataArg = Array.IndexOf(args, "--data");
        if (dataArg >= 0) Host.DataPath = args[dataArg + 1];
        var scene = args.Where((a, i) => !a.StartsWith("--") && i != dataArg + 1).FirstOrDefault() ?? "Start";
        _ = typeof(SceneData).Assembly;
        Host.StartScene(scene);
        Host.Frame();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
        Host.SendApplicationQuit();
        return 0;
    }

    static void Command(string line)
    {
        var parts = line.Split(' ', 2);
        var rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click":
                var target = Resolve(rest);
                Input.mousePosition = Camera.main ? Camera.main.WorldToScreenPoint(target.transform.position) : Vector3.zero;
                if (!EventSystem.Click(target)) Console.WriteLine("! nothing there takes a click");
                Host.Frame();
                break;
            case "type":
                var p = rest.Split(' ', 2);
                var field = Resolve(p[0]).GetComponent<InputField>() ?? throw new Exception("no InputField at " + p[0]);
                field.Type(p.Length > 1 ? p[1] : "");
                Host.Frame();
                break;
            case "tap":
                var xy = rest.Split(' ').Select(float.Parse).ToArray();
                Input.Press(xy[0], xy[1]);
                Host.Frame();
                break;
            case "wait":
                Host.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "pause": Host.SendApplicationPause(true); Host.Frame(); break;
            case "resume": Host.SendApplicationPause(false); Host.Frame(); break;
            case "show":
                if (rest.Length == 0) foreach (var r in Host.Roots().Where(r => r.activeSelf)) Show(r.transform, r.name, 0);
                else Show(Resolve(rest).transform, rest, 0);
                break;
            case "quit": Host.QuitRequested = true; break;
            default: Console.WriteLine("! commands: click PATH | type PATH TEXT | tap X Y | wait SECONDS | pause | resume | show [PATH] | quit"); break;
        }
    }

    /// <summary>An active object by its path from a root, as show prints it; Name[n] picks the n-th of equal names.</summary>
    static GameObject Resolve(string path)
    {
        Transform cur = null;
        foreach (var part in path.Split('/'))
        {
            var name = part;
            int index = 0;
            if (part.EndsWith("]")) { int b = part.LastIndexOf('['); index = int.Parse(part[(b + 1)..^1]); name = part[..b]; }
            var pool = cur == null ? Host.Roots().Select(g => g.transform) : cur.Cast<Transform>();
            cur = pool.Where(t => t.name == name && t.gameObject.activeSelf).Skip(index).FirstOrDefault()
                ?? throw new Exception("no active object at " + path);
        }
        return cur?.gameObject ?? throw new Exception("no path");
    }

    static void Show(Transform t, string path, int depth)
    {
        var go = t.gameObject;
        var notes = go.GetComponents<Component>().Select(Describe).Where(s => s != null);
        Console.WriteLine(new string(' ', depth * 2) + path + (notes.Any() ? "  " + string.Join(" ", notes) : ""));
        var seen = new System.Collections.Generic.Dictionary<string, int>();
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf) continue;
            seen.TryGetValue(child.name, out int n);
            seen[child.name] = n + 1;
            Show(child, path + "/" + child.name + (n > 0 ? $"[{n}]" : ""), depth + 1);
        }
    }

    static string Describe(Component c) => c switch
    {
        Text text => $"\"{text.text.Replace("\n", "\\n")}\"",
        InputField input => $"[input \"{input.text}\"]",
        Toggle toggle => toggle.isOn ? "[on]" : "[off]",
        Slider slider => $"[slider {slider.value:0.##}]",
        Button button => button.interactable ? "[button]" : "[button, greyed]",
        Image image when image.sprite != null => $"[{image.sprite.name}]",
        SpriteRenderer sprite when sprite.sprite != null => $"[{sprite.sprite.name}]",
        _ => null
    };
}
