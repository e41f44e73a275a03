using System;
using LitJson;
using UnityEngine;

/// <summary>
/// The link to the game server: its URL and the login salts (res/settings.json), the handler of a failed
/// request (CB) and the session whose answers are still awaited.
/// </summary>
public class NetworkSglt
{
    public static NetworkSglt GetIns => Singleton<NetworkSglt>.Instance;

    public static string ServerUrl;
    public static string loginSalt1;
    public static string loginSalt2;

    static NetworkSglt()
    {
        JsonData settings = JsonMapper.ToObject(Resources.Load<TextAsset>("settings").text);
        ServerUrl = (string)settings["ServerUrl"];
        loginSalt1 = (string)settings["LoginSalt1"];
        loginSalt2 = (string)settings["LoginSalt2"];
    }

    //网络异常回调
    public Action CB;

    // Answers to requests sent before the last ResetNetwork are dropped.
    public int Session { get; private set; }

    public void ResetNetwork(Action done)
    {
        Session++;
        done?.Invoke();
    }
}
