/*
 * A lazily created singleton that holds a WeChat app ID. Init stores the ID, the login and share
 * methods accept arguments without acting on them, and IsWeChatAppInstalled always returns false.
 */
using Base;
using UnityEngine;
using UnityEngine.UI;

public class WeChatController
{
    private string _APP_ID = "";

    public static WeChatController Instance
    {
        get
        {
            // The first access creates the instance and later accesses return that same object.
            if (_instance == null)
            {
                _instance = new WeChatController();
            }

            return _instance;
        }
    }

    private static WeChatController _instance;

    //初始化SDK
    public void Init(string APPID)
    {
        _APP_ID = APPID;
        
    }
    

    //微信登录
    public void WechatLogin(string state)
    {
        
    }

    public bool IsWeChatAppInstalled()
    {
        return false;
    }

    //分享链接到微信
    public void ShareWebpageToWX(int scene, string url, string title,
        string description)
    {
    }
}
