/*
 * Keeps the player's stamina: a current count, a cap, and the seconds counted toward the next
 * point. initData restores the saved count and timer, credits the time since the last saved exit,
 * and starts a once-a-second coroutine. A resume from pause credits the paused time the same way.
 * Every change is written back to the player model and system and announced with UpdateStrenView,
 * which StrengthUISc listens for.
 */
using System;
using System.Collections;
using Common;
using Common.EventManager;
using FindingLoveGame;
using QFramework;
using Utils.TimeUtils;

public class StrengthGOSc : MonoSingleton<StrengthGOSc>, IController
{
    public bool haveInited;

    /// <summary>
    /// 最大游戏体力
    /// </summary>
    public int MaxStrenNum;

    /// <summary>
    /// 回复一点体力需要的时间
    /// </summary>
    public int AddStrenTime;

    /// <summary>
    /// 当前体力数
    /// </summary>
    public int CurrStrenNum;

    /// <summary>
    /// 已经走了的时间
    /// </summary>
    public int StrenCountTime;

    private int lastPauseTime;

    private void Start()
    {
    }

    /// <summary>
    /// Runs initData only the first time, so repeated calls do not start a second coroutine.
    /// </summary>
    public void initOnce()
    {
        if (!haveInited)
        {
            initData();
        }
    }

    public void initData()
    {
        haveInited = true;
        AddStrenTime = TheGameUtils.Vitality_Recover_Rate;
        MaxStrenNum = TheGameUtils.Max_Vitality;
        //取得本地上次退出游戏的时间戳
        var lastTime = this.GetSystem<IPlayerBaseSystem>().GetLastTime();
        // No saved exit time counts as timestamp 0.
        if (lastTime == null)
            lastTime = "0";
        var last = int.Parse(lastTime);
        //取得现在的时间戳
        var now = int.Parse(TimeHelper.ConvertDateTime(DateTime.Now));
        //保存上次累计的体力恢复时间
        StrenCountTime = this.GetModel<IPlayerBaseModel>().StrenCountTime;
        //把现在的体力拿出来
        CurrStrenNum = this.GetSystem<IPlayerBaseSystem>().GetStrength();
        //计算当前时间和上次退出的时间的时间差
        var theTimeGap = now - last;
        initTimeByGap(theTimeGap);
        //每秒恢复体力
        this.StartCoroutine("PerSecFun");
        updateSaveData();
        updateView();
    }

    /// <summary>
    /// 根据累计的恢复时间
    /// </summary>
    /// <param name="_timeGap"></param>
    void initTimeByGap(int _timeGap)
    {
        //如果时间差为负数，直接当离开时间为0
        _timeGap = _timeGap < 0 ? 0 : _timeGap;
        // Example with 300 s per point: 100 s already counted plus 1000 s away gives 1100, so 3
        // points are added and 200 s carry over.
        var elapsed = StrenCountTime + _timeGap; //已走的时间，如果加上离开了的时间大于恢复一点体力的时间，赋予在线回复
        StrenCountTime = elapsed % AddStrenTime; //计算保存现在已走的时间
        var addNum = (int) UnityEngine.Mathf.Floor(elapsed / AddStrenTime); //离线总共回复的值
        //体力不满的时候才累积在线时间增加体力，不然就重置在线时间
        if (CurrStrenNum < MaxStrenNum)
        {
            // Offline points are added only below the cap; a total that reaches the cap is clamped
            // and the timer cleared.
            CurrStrenNum += addNum;
            if (CurrStrenNum >= MaxStrenNum)
            {
                CurrStrenNum = MaxStrenNum;
                StrenCountTime = 0;
            }
        }
        else
        {
            StrenCountTime = 0;
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // The next resume measures the time paused from this stamp.
            lastPauseTime = int.Parse(TimeHelper.ConvertDateTime(DateTime.Now));
        }
        else if (haveInited && lastPauseTime != 0)
        {
            // Only a resume after a pause has paused time to make up; the engine also sends one at
            // start-up, before any pause.
            var nowTime = int.Parse(TimeHelper.ConvertDateTime(DateTime.Now));
            var timeGap = nowTime - lastPauseTime;
            initTimeByGap(timeGap);
            updateView();
        }
    }


    //如果体力为负数，就不进行加减操作
    public bool changeStrenNum(int num)
    {
        // A result below zero is refused and nothing changes, e.g. 2 with -3 returns false;
        // otherwise the total is clamped to the cap, saved and announced.
        var now = CurrStrenNum + num;
        if (now < 0)
        {
            return false;
        }

        CurrStrenNum = now;
        if (CurrStrenNum >= MaxStrenNum)
        {
            CurrStrenNum = MaxStrenNum;
            StrenCountTime = 0;
        }

        updateSaveData();
        updateView();
        return true;
    }

    void updateSaveData()
    {
        this.GetModel<IPlayerBaseModel>().StrenCountTime = StrenCountTime;
        this.GetSystem<IPlayerBaseSystem>().SetStrength(CurrStrenNum);
    }

    /// <summary>
    /// 可能进来时UI未加载，做个分隔，确保UIUpdate中不会报错
    /// </summary>
    void updateView()
    {
        EventManager.SendMessage(Constant.EventName.UpdateStrenView);
    }

    private IEnumerator PerSecFun()
    {
        while (true)
        {
            yield return new UnityEngine.WaitForSeconds(1);
            // The timer runs only below the cap; at AddStrenTime seconds it wraps to 0 and adds
            // one point.
            if (CurrStrenNum < MaxStrenNum)
            {
                StrenCountTime++;
                if (StrenCountTime >= AddStrenTime)
                {
                    StrenCountTime = 0;
                    CurrStrenNum++;
                }

                updateSaveData();
            }

            // The view event fires every second, even at full stamina, so the countdown text keeps
            // refreshing.
            updateView();
        }
    }

    IArchitecture IBelongToArchitecture.GetArchitecture()
    {
        return FindingLoveGame.FindingLoveGame.Interface;
    }
}
