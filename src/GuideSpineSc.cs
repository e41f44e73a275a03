using UnityEngine;
using Spine.Unity;
using YUtils;

public class GuideSpineSc : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // The hand is drawn three orders above the UI root, so it sits above the highlighted
        // button (+2).
        GetComponent<Canvas>().sortingOrder = MonoSingleton<GuideSgltSc>.Instance.uiCanvas.sortingOrder + 3;
        transform.MyHide();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
