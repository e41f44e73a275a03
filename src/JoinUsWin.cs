/*
 * Shows the user agreement, opens its two linked pages in the system browser, and on acceptance
 * moves on to ChooseWayWin.
 */
using Game.View;
using UnityEngine;
using UnityEngine.UI;

public class JoinUsWin : BaseWindow
{
    public JoinUsWin()
    {
        selfType = WindowType.JoinUsWin;
        scenesType = ScenesType.Lobby;
        resident = false;
        resName = "JoinUsWin";
        animType = AnimType.Scale;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Button agreeBtn = transform.Find("Panel/AcceptBtn").GetComponent<Button>();
        // AcceptBtn is wired here by its path, apart from the name switch in RegisterUIEvent.
        agreeBtn.onClick.AddListener(clk);
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();

        for (int i = 0; i < buttonList.Length; i++)
        {
            // Buttons are matched by GameObject name; names other than Url1 and Url2 get no
            // handler here.
            switch (buttonList[i].name)
            {
                case "Url1":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Application.OpenURL("http://www.game-terms.example/Agreement.html");
                    });
                    break;
                case "Url2":
                    buttonList[i].onClick.AddListener(() =>
                    {
                        Application.OpenURL("http://www.game-terms.example/privacys.html");
                    });
                    break;
            }
        }
    }

    void clk()
    {
        // The next window opens before this one closes.
        MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.ChooseWayWin);
        Close(false);
    }
}
