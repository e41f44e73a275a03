/*
 * Shows the latest screenshot held by ScreenshotSc and offers sharing through an Android call. The
 * window is resident, so each enable rebuilds its sprite from the current texture and destroys the
 * previous one.
 */
using FindingLoveGame;
using Game.View;
using UnityEngine;using UnityEngine.UI;

public class ShareImgWin : BaseWindow
{
    public ShareImgWin()
    {
        this.selfType = WindowType.ShareImgWin;
        this.scenesType = ScenesType.Lobby;
        this.resident = true;
        this.resName = "ShareImgWin";
        this.animType = AnimType.Scale;
    }
    private Sprite cloneSprite;
    protected override void OnEnable()
    {
        base.OnEnable();
        // Destroying the old sprite first keeps only one sprite alive for this window, however
        // often it reopens.
        if (cloneSprite) Object.Destroy(cloneSprite);
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        cloneSprite = Sprite.Create(CommonIns<ScreenshotSc>.Ins.CurrTexture2D,
            new Rect(0, 0, CommonIns<ScreenshotSc>.Ins.CurrTexture2D.width, CommonIns<ScreenshotSc>.Ins.CurrTexture2D.height),
            Vector2.zero);
        transform.Find("Panel/Img").GetComponent<Image>().sprite = cloneSprite;
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        foreach (var button in buttonList)
        {
            switch (button.name)
            {
                case "BackBtn":
                    button.onClick.AddListener(() =>
                    {
                        this.Close(false);
                    });
                    break;
                case "ShareBtn":
                    button.onClick.AddListener(() =>
                    {
                        shareFun();
                    });
                    break;
                
            }
        }
    }

    private void shareFun()
    {
        object[] arr = {TheGameUtils.SCREEN_SHOT_URL};
        // Passes the screenshot path constant to the Android method ShareImg.
        AllSgltSc.Instance.CallAndroid("ShareImg",arr);
        // The success tip appears after one second without waiting for any result from the Android
        // side.
        SomeUtils.WaitSecFun(()=> {
            MonoSingleton<Base.CommonUI>.Instance.ShowShareImgTips("分享成功"); 
        } ,1f);
    }
}
