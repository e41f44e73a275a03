/*
 * Loading screen that loads the scene named in SceneData.NextScenes without activating it. The
 * shown percentage advances by at most one per frame, and at 100 the scene is activated and
 * NextScenes moves into CurScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Utils.TimeUtils.TimeHelper;
using Common.EventManager;
using System.Threading;
using System.Threading.Tasks;

public class Loading : MonoBehaviour
{
    AsyncOperation async;
    uint nowProgress;
    UnityEngine.UI.Slider slider;
    UnityEngine.UI.Text sliderProgressTxt;
    // Start is called before the first frame update
    void Start()
    {
        // 一开始都是等于lobby的
        RunTimeData.Instance.SceneData.NextScenes = "Lobby";


        slider = GetComponentInChildren<UnityEngine.UI.Slider>();
        sliderProgressTxt = slider.transform.Find("sliderProgessTxt").GetComponent<UnityEngine.UI.Text>();
        // LoadScene reads NextScenes, so Start must set it before the coroutine begins.
        StartCoroutine(LoadScene());
    }
    async Task ThreadSleepTest()
    {
        await Task.Run(() =>
        {
            Thread.Sleep(3000);
            print("ffff");
        });
    }
    IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync(RunTimeData.Instance.SceneData.NextScenes);
        async.allowSceneActivation = false;
        yield return async;
    }
    void Update()
    {
        if (async == null)
        {
            return;
        }
        uint limitPercent;
        // While activation is held back, progress stops at 0.9, so that value counts as 100; e.g.
        // 0.45 gives a limit of 45.
        if (async.progress < 0.9f)
        {
            limitPercent = (uint)(async.progress * 100);
        }
        else
        {
            limitPercent = 100;
        }
        if (nowProgress < limitPercent)
        {
            // The count moves one step per frame, so the bar needs at least 100 frames to fill.
            nowProgress++;
        }
        slider.value = 1f * nowProgress / 100;
        sliderProgressTxt.text = string.Format("{0} %", nowProgress);
        if (nowProgress == 100)
        {
            async.allowSceneActivation = true;
            SceneData sd = RunTimeData.Instance.SceneData;
            sd.CurScene = sd.NextScenes;
            sd.NextScenes = "";
            // Clearing async makes later Update calls return early, so activation runs only once.
            async = null;
        }
    }
}
