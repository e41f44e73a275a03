/*
 * Takes a screenshot on click. A 720x1600 white image flashes and fades over 1.8 seconds, while a
 * coroutine renders MainCameraForShot, saves a PNG to SCREEN_SHOT_URL and keeps the texture in
 * CurrTexture2D. When the fade ends, the flash is reset and the share window opens.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using YUtils;

public class ScreenshotSc : CommonIns<ScreenshotSc>, IPointerClickHandler
{
    private GameObject whiteGO;

    private Camera mCamera;

    public Texture2D CurrTexture2D;
    void Start()
    {
        mCamera = GameObject.Find("MainCameraForShot").GetComponent<Camera>();

        whiteGO = new GameObject();
        // Adding an Image gives the object a RectTransform, which the sizeDelta line below relies
        // on.
        whiteGO.AddComponent<Image>();

        whiteGO.GetComponent<Image>().color = Color.white;
        whiteGO.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1600);
        SomeExFun.MyHide(whiteGO.transform);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Rect rect = new Rect(Vector2.zero, new Vector2(2160, 1350));

        SomeExFun.MyShow(whiteGO.transform);
        whiteGO.transform.SetParent(UIRoot.noticestation);
        whiteGO.transform.localPosition = Vector3.zero;
        whiteGO.transform.localScale = Vector3.one;

        whiteGO.GetComponent<Image>().DOFade(0, 1.8f).OnComplete(hideWhite);

        StartCoroutine(CaptureByCamera(mCamera, rect, TheGameUtils.SCREEN_SHOT_URL));
    }

    void hideWhite()
    {
        // DOFade leaves alpha at 0, so the colour is reset here for the next flash.
        whiteGO.transform.GetComponent<Image>().color = Color.white;
        SomeExFun.MyHide(whiteGO.transform);
        whiteGO.transform.SetParent(UIRoot.recyclePool);
        MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.ShareImgWin);
    }

    IEnumerator CaptureByCamera(Camera camera, Rect rect, string fileName)
    {
        // Waiting for the end of the frame lets rendering finish before pixels are read.
        yield return new WaitForEndOfFrame();

        // The capture size comes from rect, which is 2160x1350, and not from the screen; the depth
        // buffer is 16 bits.
        RenderTexture renderTexture = new RenderTexture((int)rect.width, (int)rect.height, 16);
        camera.targetTexture = renderTexture;
        camera.Render();
        RenderTexture.active = renderTexture;
        Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        tex.ReadPixels(rect, 0, 0, true);
        tex.Apply();
        // Both render targets are cleared before the RenderTexture is destroyed, so nothing keeps
        // drawing into it.
        camera.targetTexture = null;
        RenderTexture.active = null; GameObject.Destroy(renderTexture);
        byte[] bytes = tex.EncodeToPNG();
        File.WriteAllBytes(fileName, bytes);
        CurrTexture2D = tex;
    }
}
