/*
 * Initialises the resource manager, then tests audio playback two ways: by sending messages to
 * AudioManager and by calling AudioKit directly.
 */
using QFramework;
using UnityEngine;

public class AudioTest : MonoBehaviour
{
    void Start()
    {
        ResMgr.Init();
        //播放音效
        AudioManager.Instance.SendMsg(new AudioSoundMsg("TestSound"));
        AudioManager.Instance.SendMsg(new AudioMusicMsg("BackGroundMusic", loop: true));
        AudioManager.Instance.SendMsg(new AudioStopMusicMsg());
        AudioKit.PlaySound("TestSound");
        AudioKit.PlayMusic("BackgroundMusic");
    }
}
