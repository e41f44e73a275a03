// Stand-in for the phone's Java side behind AndroidJavaClass/AndroidJavaObject: the host activity
// (com.unity3d.player.UnityPlayer.currentActivity) answers the calls the game makes as the device would and
// prints each call. openWechatLogin(gameObject, method) answers "0;<code>" through SendMessage on a later frame;
// the code is made per request from this device's id (one per data folder) and a counter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly List<(int frame, string target, string method, string message)> replies = new List<(int, string, string, string)>();
        static int codes;

        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        static AndroidJavaObject()
        {
            Host.Tick += () =>
            {
                foreach (var r in replies.ToArray())
                {
                    if (r.frame == Time.frameCount) continue;
                    replies.Remove(r);
                    if (r.frame > Time.frameCount) continue; // the world was reset since
                    var go = GameObject.Find(r.target);
                    if (go == null) Debug.Log($"SendMessage: object {r.target} not found!");
                    else go.SendMessage(r.method, r.message);
                }
            };
        }

        /// <summary>This device's id: stable for one data folder.</summary>
        public static string DeviceId =>
            "dev" + Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Host.DataPath)))[..8];

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)(Invoke(methodName, args) ?? default(T));

        protected object Invoke(string methodName, object[] args)
        {
            object answer = null;
            switch (methodName)
            {
                case "openWechatLogin": // WeChat authorizes and the activity calls UnitySendMessage(target, method, "0;code")
                    replies.Add((Time.frameCount, (string)args[0], (string)args[1], $"0;{DeviceId}-{++codes}"));
                    break;
                case "OneKey": // the carrier's one-key login: no SIM on this device
                    answer = -1;
                    break;
            }
            Host.Log($"[Android] {className}.{methodName}({string.Join(", ", args.Select(a => a?.ToString()))})"
                + (answer != null ? " -> " + answer : ""));
            return answer;
        }

        public override string ToString() => $"AndroidJavaObject({className})";
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            throw new Exception($"java.lang.NoSuchFieldError: no static field {fieldName} in {className}");
        }

        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)(Invoke(methodName, args) ?? default(T));

        public override string ToString() => $"AndroidJavaClass({className})";
    }
}
