/*
 * Bridges WeChat login on Android. A component on the GameObject named MainCameraForShot asks the
 * Java activity to open WeChat login and receives the answer by name in LoginCallBack. A
 * successful answer is passed to NetworkFun.LoginWX, and the callback stored by SendWxLogin runs
 * once after that login completes. Init attaches the component only when none is registered.
 */
using System;
using FindingLoveGame;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS0618

public class WeiXinLoginSc : CommonIns<WeiXinLoginSc>
{
    /// <summary>
    /// Passed to Java as the receiver, so this name must match the scene object for LoginCallBack
    /// to be reached.
    /// </summary>
    private static string GAME_OBJ_NAME = "MainCameraForShot";

    //安卓调用对象
    private AndroidJavaObject _androidObj;

    public delegate void CallBack();

    /// <summary>
    /// Holds one pending callback; a new SendWxLogin replaces any earlier one.
    /// </summary>
    private WeiXinLoginSc.CallBack callBack = null;

    private void Awake()
    {
        initWxLogin();
    }

    private void Start()
    {
    }

    public static void Init()
    {
        if (CommonIns<WeiXinLoginSc>.Ins != null)
        {
            return;
        }

        // The named object must exist in the scene for the component to be added.
        GameObject.Find(GAME_OBJ_NAME).AddComponent<WeiXinLoginSc>();
    }

    private void initWxLogin()
    {
        AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //固定写法
        // Fetches the current Android activity so Java methods can be called on it.
        this._androidObj = jcls.GetStatic<AndroidJavaObject>("currentActivity"); //固定写法
        Debug.Log(jcls);
        Debug.Log(this._androidObj);
    }

    public void SendWxLogin(WeiXinLoginSc.CallBack _callBack = null)
    {
        callBack = _callBack;
        try
        {
            // The object and method names let the Java side address its reply to LoginCallBack on
            // that object.
            object[] arr = {GAME_OBJ_NAME, "LoginCallBack"};
            this._androidObj.Call("openWechatLogin", arr);
            WeChatController.Instance.WechatLogin("123");
        }
        catch (Exception e)
        {
            // Failures are only logged, and the stored callback stays pending.
            Debug.Log("微信授权异常：" + e.Message);
        }
    }

    public void LoginCallBack(string msg)
    {
        Debug.Log("LoginCallBack:" + msg);

        // Expects "status;data" with exactly one semicolon; for example, "0;abc" splits into "0"
        // and "abc", while a second semicolon gives three parts and is rejected.
        if (msg != null && msg != "" && msg.Contains(";"))
        {
            string[] datas = msg.Split(';');
            if (datas != null && datas.Length == 2)
            {
                switch (datas[0])
                {
                    case "-1":
                        Debug.Log("微信登录异常:" + datas[0] + datas[1]);
                        break;
                    case "-2":
                        Debug.Log("微信登录异常:" + datas[0] + datas[1]);
                        break;
                    case "0":
                        NetworkFun.GetIns.LoginWX(datas[1]
                            , new NetworkFun.OnCallBack(
                                _msg =>
                                {
                                    Debug.Log(string.Format("登录成功-UID:{0}", NetworkFun.GetIns.CurRWX.UID));
                                    callBack?.Invoke();
                                    // Cleared after running, so one login triggers the caller only
                                    // once.
                                    callBack = null;
                                }));

                        break;
                    default:
                        Debug.Log("授权失败");
                        break;
                }
            }
            else
            {
                Debug.Log("微信授权失败");
            }
        }
        else
        {
            Debug.Log("微信授权失败");
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
