/*
 * Runs the start screen: it installs a network-error banner, initialises the WeChat controller,
 * sets Lobby as the scene that follows, and makes the Start button load the Loading scene. After
 * NetworkFun initialises, a UID saved in the save player pref is parsed into CurrRAL and shown.
 * The guest, auto and WeChat buttons each log in through NetworkFun and show the resulting UID,
 * and the clear button empties the saved value. A WeChat login goes out through the current
 * Android activity and comes back as a string to LoginCallBack.
 */
using Base;
using FindingLoveGame;
using QFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGame : MonoBehaviour
{

    [SerializeField]
    private Button startBtn;

    private Text mLoginTxt;

    private AndroidJavaObject _androidObj;

    private void Start()
    {
        NetworkSglt.GetIns.CB = () =>
        {
            CommonUI.Instance.ShowBannerTips("请检查网络连接");
        };

        WeChatController.Instance.Init("YOUR_WECHAT_APP_ID");


        // The scene name is stored before the Start button is wired, so the Loading scene it opens
        // can read Lobby as the next destination.
        RunTimeData.Instance.SceneData.NextScenes = "Lobby";
        startBtn.onClick.AddListener(() =>
        {
            SceneManager.LoadScene("Loading");
        });
        mLoginTxt = transform.Find("LoginTxt").GetComponent<Text>();
        NetworkFun.GetIns.Init((_msg) =>
        {
            string _save = PlayerPrefs.GetString("save");
            // Only a non-empty saved value is parsed, so after clearClick the next Init callback
            // reports no saved UID.
            if (_save != "")
            {
                NetworkFun.GetIns.CurrRAL = NetworkFun.GetIns.StrToR(_save);
                mLoginTxt.text = $"本地已有UID：{NetworkFun.GetIns.CurrRAL.UID}\n(点击《自动登录》，触发登录)";
            } else
            {
                mLoginTxt.text = $"存档无UID：";
            }
        });
        // wxLogin runs during Start, so the Android activity is looked up as soon as the screen
        // opens, not on the first button press.
        wxLogin();
        transform.Find("ButtonGuest").GetComponent<Button>().onClick.AddListener(() =>
        {
            NetworkFun.GetIns.GuestLogin((_msg) =>
            {
                mLoginTxt.text = $"游客登录成功-UID:{ NetworkFun.GetIns.CurrRAL.UID}\n点击《Start》进入游戏";
            });
        });
        transform.Find("ButtonAuto").GetComponent<Button>().onClick.AddListener(() =>
        {
            NetworkFun.GetIns.AutoLogin(( _msg)=>
            {
                mLoginTxt.text = $"自动登录成功:{ NetworkFun.GetIns.CurrRAL.UID}\n点击《Start》进入游戏";
            });
        });
        transform.Find("ButtonClear").GetComponent<Button>().onClick.AddListener(clearClick);
    }

    private void clearClick()
    {
        // Only the stored value is cleared; CurrRAL and the login text are left as they are until
        // the next Init or login.
        PlayerPrefs.SetString("save", "");
    }

    private void wxLogin()
    {
        AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The activity is kept in _androidObj because SendWxLogin calls into it later.
        _androidObj = jcls.GetStatic<AndroidJavaObject>("currentActivity");

        Debug.Log(jcls);
        Debug.Log(_androidObj);
        transform.Find("ButtonWX").GetComponent<Button>().onClick.AddListener(() =>
        {
            SendWxLogin();
        });
    }



    /// <summary>
    /// 发送消息登录微信
    /// </summary>
    void SendWxLogin()
    {
        try
        {
            // The two strings name a GameObject and the LoginCallBack method below; they are
            // handed to the Java method openWechatLogin.
            object[] objs = { "Canvas", "LoginCallBack" };
            _androidObj.Call("openWechatLogin", objs);
            WeChatController.Instance.WechatLogin("123");
        }
        catch (System.Exception ex)
        {
            // Any exception from the Java call or from WechatLogin is logged here and not
            // rethrown, so a failed attempt only produces a log line.
            Debug.Log($"微信授权异常：{ex.Message}");
        }
    }

    //成功登陆返回数据监听
    public void LoginCallBack(string msg)
    {
        Debug.Log("LoginCallBack");
        // The message must be "code;payload" with exactly one separator; for example "0;abc"
        // splits into ["0", "abc"] and sends "abc" to LoginWX, while "0;a;b" splits into three
        // parts and is logged as a failure.
        if (msg != null && msg != "" && msg.Contains(";"))
        {
            string[] datas = msg.Split(';');
            if (datas != null && datas.Length == 2)
            {
                switch (datas[0])
                {
                    case "-1":
                        //取消
                        Debug.Log($"微信登录异常:{datas[0]}{datas[1]}");
                        break;
                    case "-2":
                        //拒绝
                        Debug.Log($"微信登录异常:{datas[0]}{datas[1]}");
                        break;
                    case "0":
                        //批准
                        NetworkFun.GetIns.LoginWX(datas[1], (_msg) =>
                        {
                            Debug.Log("登录成功");
                            mLoginTxt.text = $"微信登录成功-UID:{NetworkFun.GetIns.CurrRAL.UID}\n点击《Start》进入游戏";
                        });
                        break;
                    default:
                        Debug.Log("微信授权失败");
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

    void Update()
    {
    }
}
