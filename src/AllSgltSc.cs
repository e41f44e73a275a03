/*
 * Gets the current Android activity in Awake so other code can call Java methods on it, and runs a
 * coroutine that invokes every handler subscribed to PerSecCall once per second. On Start it
 * clears the daily strength-purchase count when TheGameUtils.GetJumpDay is true and, for under-age
 * players, subscribes a play-time counter that ends the game at the limit. Helpers defer a
 * callback to the end of the frame or by a given number of seconds, and player data comes through
 * the QFramework architecture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FindingLoveGame;
using QFramework;
using UnityEngine;
using Random = UnityEngine.Random;

public class AllSgltSc : MonoSingleton<AllSgltSc>, IController
{
    private AndroidJavaObject _androidObj;
    public delegate void CallBackFun();
    public delegate void PerSecDele();
    public PerSecDele PerSecCall;
    
    void Awake()
    {
        initSDK();
    }

    private void initSDK()
    {
        var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // CallAndroid and CallTest use the activity stored here, so they depend on Awake having
        // already run.
        _androidObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void CallAndroid(string mName, params object[] objs)
    {
        _androidObj.Call(mName, objs);
    }

    public string CallTest()
    {
        // Calls the Java method "OneKey", expects an int back and returns it as text.
        return _androidObj.Call<int>("OneKey").ToString();
    }

    void Start()
    {
        if (TheGameUtils.GetJumpDay)
        {
            TheGameUtils.PBM.DailyBuyStrenTimes.Value = 0;
            
        }
        
        initChildTimeCount();
        StartCoroutine(nameof(perSecFun));
    }

    private void initChildTimeCount()
    {
        // Only a RealNameStatus equal to UnderAge gets the counter; any other status returns
        // before subscribing.
        if (TheGameUtils.PBM.RealNameStatus.Value != (int) VerifyResult.UnderAge)
        {
            return;
        }

        if (TheGameUtils.JumpDay(TheGameUtils.PBS))
        {
            TheGameUtils.PBM.ChildGameTime.Value=0;
        }

        PerSecCall += childTimeCount;
    }

    private void childTimeCount()
    {
        TheGameUtils.PBM.ChildGameTime.Value++;
        // Each tick adds one. When the limit is reached, the handler unsubscribes itself so the
        // tip is shown only once, and confirming the tip quits the application.
        if (TheGameUtils.PBM.ChildGameTime.Value>=TheGameUtils.CHILD_GAME_TIME_LIMIT)
        {
            
            PerSecCall -= childTimeCount;
            MonoSingleton<WindowManager>.Instance.ShowTips(TheGameUtils.TIP_WIN_NAME, "根据国家规定，当前游戏时间超过规定时间，您今天无法登入游戏。点击“确定”即可退出游戏",
                () => { Application.Quit(); });
        }
    }

    private IEnumerator perSecFun()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so a Time.timeScale of 0 stops the ticks.
            yield return new WaitForSeconds(1);
            PerSecCall?.Invoke();
        }
    }

    void Update()
    {
    }

    public IPlayerBaseModel PBM => this.GetModel<IPlayerBaseModel>();

    public IArchitecture GetArchitecture()
    {
        return FindingLoveGame.FindingLoveGame.Interface;
    }

   
    public  void WaitOneFrame( CallBackFun callBack)
    {
        StartCoroutine(waitFun(callBack));
    }

    private IEnumerator waitFun(CallBackFun callBack)
    {
        // The callback runs after the current frame has finished rendering, not on the next
        // Update.
        yield return new WaitForEndOfFrame();
        callBack?.Invoke();
    }

    public void WaitSecFun(Action call,float time)
    {
        StartCoroutine(waitFunIEnu(call, time));
    }

    private IEnumerator waitFunIEnu(Action currWaitCall, float waitTime)
    {
        // Each call waits its own time and runs its own callback.
        yield return new WaitForSeconds(waitTime);
        currWaitCall?.Invoke();
    }
    
}
