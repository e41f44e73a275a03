/*
 * Captures a camera view to a texture and writes it as a PNG under the persistent data path;
 * pressing Space also plays the win sound.
 */
using QFramework;
using FindingLoveGame;
using UnityEngine;
using UnityEngine.UI;

using Image = UnityEngine.UI.Image;

public class ScreenShot : AbstractFindLoveGameController
{
    Image img;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            this.SendCommand(new PlaySoundCommand(SoundType.WinSound));
        }
    }

    /// <summary>
    /// 屏幕截屏1
    /// </summary>
    /// <param name="camera"></param>
    /// <param name="rect"></param>
    /// <returns></returns>
    public Texture2D ScreenShot1(Camera camera, Rect rect)
    {
        // Sized to the rect with no depth buffer; ReadPixels later copies from it because it is
        // made the active render texture.
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
        camera.targetTexture = rt;
        camera.Render();
        RenderTexture.active = rt;
        //创建图片
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        //释放
        camera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        //转换为png图片进行保存

        var bytes = screenShot.EncodeToPNG();
        // The same file name is overwritten on each capture.
        string path = Application.persistentDataPath + "/screenshot.png";
        Debug.Log(path);
        System.IO.File.WriteAllBytes(path, bytes);
        Debug.Log("截屏了一张照片");

        // The texture is returned to the caller, who owns it.
        return screenShot;
    }
}
