using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Opens and closes the windows by type: a resident window is made once and reused, any other is made anew
/// on each open and forgotten when it closes. Shown windows get Update every frame.
/// </summary>
public class WindowManager : MonoSingleton<WindowManager>
{
    private readonly Dictionary<WindowType, BaseWindow> windows = new Dictionary<WindowType, BaseWindow>();

    /// <summary>The window class of a type: the same name, but for these.</summary>
    private static readonly Dictionary<WindowType, string> ClassName = new Dictionary<WindowType, string>
    {
        { WindowType.JobWindow, "JobWindows" },
        { WindowType.MainTskWindow, "MainTskWindows" },
        { WindowType.NormalTskWindow, "NormalTskWin" },
    };

    private static BaseWindow Create(WindowType type)
    {
        if (!ClassName.TryGetValue(type, out var name)) name = type.ToString();
        var cls = typeof(BaseWindow).Assembly.GetTypes().First(t => t.Name == name && typeof(BaseWindow).IsAssignableFrom(t));
        return (BaseWindow)Activator.CreateInstance(cls);
    }

    public BaseWindow OpenWindow(WindowType type)
    {
        if (!windows.TryGetValue(type, out var window))
        {
            window = Create(type);
            windows[type] = window;
        }
        window.Open();
        return window;
    }

    /// <summary>Closes the window of that type if it is open.</summary>
    public void CloseWindow(WindowType type)
    {
        if (windows.TryGetValue(type, out var window)) window.Close();
    }

    public T GetWindow<T>(WindowType type) where T : BaseWindow
    {
        windows.TryGetValue(type, out var window);
        return window as T;
    }

    /// <summary>Opens the tips dialog with a title and message; confirm runs onConfirm, or closes when there is none.</summary>
    public void ShowTips(string title, string msg, Action onConfirm = null)
    {
        var tips = (Game.View.TipsWindow)OpenWindow(WindowType.TipsWindow);
        tips.ShowTips(title, msg, onConfirm);
    }

    /// <summary>A closed non-resident window is dropped, so the next open builds a new one.</summary>
    public void Forget(WindowType type, BaseWindow window)
    {
        if (windows.TryGetValue(type, out var known) && known == window) windows.Remove(type);
    }

    private void Update()
    {
        foreach (var window in windows.Values.ToArray())
            if (window.IsVisible()) window.Update(Time.deltaTime);
    }
}
