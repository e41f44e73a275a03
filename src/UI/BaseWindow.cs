using Common.EventManager;
using DG.Tweening;
using FindingLoveGame;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using static Common.Constant;

/// <summary>
/// One window: a plain object that drives an instance of the prefab resName. The first Open instantiates it
/// under the UI root and runs Awake (buttonList, RegisterUIEvent); every Open shows it and runs OnEnable and
/// OnAddListener; Close runs OnRemoveListener and OnDisable, then parks a resident window in the recycle pool
/// or destroys the instance.
/// </summary>
public class BaseWindow : IController
{
    protected Transform transform;
    protected WindowType selfType;
    protected ScenesType scenesType;
    protected bool resident;
    protected string resName;
    protected AnimType animType;
    protected OpenAudio openAudio;
    protected CloseAudio closeAudio;
    /// <summary>Every Button of the prefab, inactive ones included.</summary>
    protected Button[] buttonList;
    /// <summary>The window's own loader, recycled with the instance.</summary>
    protected ResLoader resLoader = ResLoader.Allocate();
    protected bool visible;

    private static readonly float SCALE_TIME = 0.2f;
    private static readonly float CUT_TIME = 0.5f;

    public WindowType GetSelfType() => selfType;
    public ScenesType GetScenesType() => scenesType;
    public bool IsVisible() => visible;
    public bool IsResident() => resident;

    public Transform GetRoot() => transform;

    protected static T Instantiate<T>(T original, Transform parent) where T : Object => Object.Instantiate(original, parent);

    public void Open()
    {
        if (!transform)
        {
            var go = Object.Instantiate(resLoader.LoadSync<GameObject>(resName), Station());
            go.name = resName;
            transform = go.transform;
            Awake();
        }
        if (visible) return;
        transform.SetParent(Station(), false);
        transform.SetAsLastSibling();
        transform.gameObject.SetActive(true);
        visible = true;
        if (animType == AnimType.Scale)
        {
            transform.localScale = Vector3.one * 0.5f;
            transform.DOScale(Vector3.one, SCALE_TIME);
        }
        else if (animType == AnimType.CutScreen)
        {
            transform.localPosition = new Vector3(-Screen.width, 0, 0);
            transform.DOLocalMoveX(0, CUT_TIME);
        }
        if (openAudio == OpenAudio.Open) this.SendCommand(new PlaySoundCommand(SoundType.OpenAndCloseSound));
        OnEnable();
        OnAddListener();
    }

    public void Close(bool isForceClose = false)
    {
        if (!visible) return;
        visible = false;
        OnRemoveListener();
        OnDisable();
        if (closeAudio == CloseAudio.Open) this.SendCommand(new PlaySoundCommand(SoundType.OpenAndCloseSound));
        // A full-screen window going away gives the screen back to the lobby.
        if (animType == AnimType.CutScreen) EventManager.SendMessage(EventName.OnFullScrUIClose);
        transform.DOKill(true);
        if (resident && !isForceClose)
        {
            transform.gameObject.SetActive(false);
            transform.SetParent(UIRoot.recyclePool, false);
            return;
        }
        Object.Destroy(transform.gameObject);
        transform = null;
        resLoader.Recycle2Cache();
        WindowManager.Instance.Forget(selfType, this);
    }

    /// <summary>Tips go above the windows.</summary>
    private Transform Station() => selfType == WindowType.TipsWindow ? UIRoot.noticestation : UIRoot.workstation;

    protected virtual void Awake()
    {
        buttonList = transform.GetComponentsInChildren<Button>(true);
        RegisterUIEvent();
    }

    protected virtual void RegisterUIEvent() { }

    protected virtual void OnEnable() { }

    protected virtual void OnDisable() { }

    protected virtual void OnAddListener() { }

    protected virtual void OnRemoveListener() { }

    /// <summary>Called by WindowManager every frame while the window is shown.</summary>
    public virtual void Update(float deltaTime) { }

    IArchitecture IBelongToArchitecture.GetArchitecture() => FindingLoveGame.FindingLoveGame.Interface;
}
