/*
 * Plays a numbered guide animation sequence on a Spine graphic. Each completed clip, or each click
 * on this object, advances count and plays the next clip. Once the sequence passes ten clips, the
 * guide is ended through GuideSgltSc. The child button skips straight to the end: it records an
 * event, ends the guide and destroys this object.
 */
using FindingLoveGame;
using QFramework;
using Spine;
using Spine.Unity;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuideEighthSc : UnityEngine.MonoBehaviour, IPointerClickHandler, IController
{
    private static string URL = "01/piantou";
    private SkeletonGraphic sg;
    private int count;

    // Start is called before the first frame update
    private void Start()
    {
        sg = transform.GetComponentInChildren<SkeletonGraphic>();
        // Completion of any clip on this animation state advances the sequence, so clips chain on
        // without further input.
        sg.AnimationState.Complete += delegate(TrackEntry trackEntry) { spineComplete(); };
        playAni();
        transform.GetComponentInChildren<Button>().onClick.AddListener(jump);
    }

    private void Awake()
    {
        this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_8");
    }

    private void jump()
    {
        this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_9");
        MonoSingleton<GuideSgltSc>.Instance.guideEnd();
        gameObject.DestroySelf();
    }

    private void playAni()
    {
        count++;
        if (count > 10)
        {
            MonoSingleton<GuideSgltSc>.Instance.guideEnd();
            return;
        }

        // A count of 3 gives "03", so the clip name is URL followed by 03.
        var animation = count.ToString("00");

        sg.AnimationState.SetAnimation(0, URL + animation, false);
    }

    private void spineComplete()
    {
        playAni();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        playAni();
    }

    public IArchitecture GetArchitecture()
    {
        return Architecture<FindingLoveGame.FindingLoveGame>.Interface;
    }
}
