/*
 * Static helpers used across the game: MD5 hex digests of UTF-8 text, DOTween-based rise-and-fade
 * effects for UI graphics, delayed callbacks built on dummy tweens, reflection copying of public
 * properties, and a weighted random pick. The helpers share no state. Each animation or delay
 * starts as soon as it is built and returns no handle, so completion is reported only through the
 * optional callback.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

// 通用代码和工具集
public class SomeUtils
{
    /// <summary>
    /// Parameterless callback type taken by the tween and delay helpers below.
    /// </summary>
    public delegate void SomeCallBack();

    public static Vector3 OUT_VECT = Vector3.left * 2000f;

    /// <summary>
    /// 24 × 60 × 60 seconds, kept as both int and float.
    /// </summary>
    public static readonly int TOTAL_SEC_ONE_DAY = 86400;
    public static readonly float TOTAL_SEC_ONE_DAY_F = 86400;

    public static string Md5Sum(string strToEncrypt)
    {
        var bytes = Encoding.UTF8.GetBytes(strToEncrypt);
        var md = MD5.Create();
        var array = md.ComputeHash(bytes);
        var text = "";
        // Each byte becomes two lowercase hex digits, with padding so 0x0a gives "0a" and not "a";
        // the 16 hash bytes give 32 characters.
        foreach (var x in array) text += Convert.ToString(x, 16).PadLeft(2, '0');

        return text.PadLeft(32, '0');
    }

    public static string GetMd5Str1(string ConvertString)
    {
        var md = new MD5CryptoServiceProvider();
        var bytes = Encoding.UTF8.GetBytes(ConvertString);
        var hash = md.ComputeHash(bytes);
        // Only hash bytes 4 through 11 are used, so the result is 16 uppercase hex digits, the
        // middle half of the full digest.
        return BitConverter.ToString(hash, 4, 8).Replace("-", "");
    }


    public static void FlyTo(Graphic graphic)
    {
        var rectTransform = graphic.rectTransform;
        var color = graphic.color;
        color.a = 0;
        graphic.color = color;
        var seq = DOTween.Sequence();
        // Both targets are computed now from the starting y. With y = 300 the graphic rises to
        // 350, waits 1 s, then moves to 400, for 2 s in all.
        var moveIn = rectTransform.DOMoveY(rectTransform.position.y + 50, 0.5f);
        var moveOut = rectTransform.DOMoveY(rectTransform.position.y + 100, 0.5f);
        var fadeIn = graphic.DOColor(new Color(color.r, color.g, color.b, 1), 0.5f);
        var fadeOut = graphic.DOColor(new Color(color.r, color.g, color.b, 0), 0.5f);
        seq.Append(moveIn);
        // Join runs the fade in parallel with the move before it, so the graphic fades in while it
        // rises.
        seq.Join(fadeIn);
        seq.AppendInterval(1);
        seq.Append(moveOut);
        seq.Join(fadeOut);
    }

    public static void CutFlyTo(Graphic graphic, SomeCallBack callBack = null)
    {
        var rectTransform = graphic.rectTransform;
        var color = graphic.color;
        color.a = 1;
        graphic.color = color;
        var seq = DOTween.Sequence();
        var move = rectTransform.DOMoveY(rectTransform.position.y + 100, 0.5f);
        // The fade takes 2 s against the 0.5 s move, so the sequence and the callback end about 2
        // s after the random 0.06–0.2 s delay.
        var fade = graphic.DOColor(new Color(color.r, color.g, color.b, 0), 2f);

        seq.AppendInterval(Random.Range(0.06f, 0.2f));
        seq.Append(move);
        seq.Join(fade);
        seq.OnComplete(() => { callBack?.Invoke(); });
    }

    public static void ShowSkill(Graphic graphic, SomeCallBack callBack = null)
    {
        var rectTransform = graphic.rectTransform;
        var color = graphic.color;
        color.a = 1;
        graphic.color = color;
        var seq = DOTween.Sequence();
        var move = rectTransform.DOMoveY(rectTransform.position.y + 100, 4.5f);
        var fade = graphic.DOColor(new Color(color.r, color.g, color.b, 0.6f), 4.5f);

        seq.Append(move);
        seq.Join(fade);
        // Once alpha reaches 0.6, the graphic is hidden outright before the callback runs.
        seq.OnComplete(() =>
        {
            var color1 = graphic.color;
            color1.a = 0;
            graphic.color = color1;
            callBack?.Invoke();
        });
    }


    /// <summary>
    /// Despite the name this waits 0.06s of tween time, not one rendered frame, and any exception
    /// thrown by the callback is logged, not passed on.
    /// </summary>
    public static void WaitOneFrame(SomeCallBack call)
    {
        float timer = 0;
        // OnStepComplete fires when a loop of the tween ends; with no loops set, it fires once,
        // after 0.06 s.
        DOTween.To(() => timer, x => timer = x, 1, 0.06f).OnStepComplete(() =>
        {
            try
            {
                call?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        });
    }

    /// <summary>
    /// Runs the callback after sec seconds via a dummy tween; exceptions from the callback are
    /// logged, not passed on.
    /// </summary>
    public static void WaitSecFun(SomeCallBack call, float sec)
    {
        float timer = 0;
        DOTween.To(() => timer, x => timer = x, 1, sec).OnStepComplete(() =>
        {
            try
            {
                call?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        });
    }

    /// <summary>
    /// Behaves like WaitSecFun, with the delay given first.
    /// </summary>
    public static void WaitTimeCall(float time, SomeCallBack call)
    {
        float timer = 0;
        DOTween.To(() => timer, x => timer = x, 1, time).OnStepComplete(() =>
        {
            try
            {
                call?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        });
    }


    public static void CopyProp(object fromObj, object toObj)
    {
        // GetProperties returns the public properties of fromObj's runtime type. Each of them
        // needs a setter and must apply to toObj's type, or SetValue throws.
        var properties = fromObj.GetType().GetProperties();
        foreach (var info in properties) info.SetValue(toObj, info.GetValue(fromObj));
    }

    /// <summary>
    /// The values act as cumulative thresholds, checked in enumeration order. For {1: 0.3, 2: 0.8},
    /// a roll of 0.5 returns 2, and a roll of 0.9 passes every threshold and returns 0.
    /// </summary>
    public static int GetRandomId(Dictionary<int, float> randomDic)
    {
        var randNum = Random.Range(0f, 1f);
        foreach (var item in randomDic)
            if (randNum < item.Value)
                return item.Key;
        return 0;
    }
}
