/*
 * Plays the looping background music and the sound effects requested through PlaySoundEvent, and
 * keeps the red dot on the hang button in sync with the remaining hang uses. Awake caches the
 * models, the hang button and the music clip. OnEnable may reset the hang count for a new day,
 * creates the two audio sources and registers listeners for volume, sound events and hang-count
 * changes, each removed when the GameObject is destroyed. Update then shows the dot whenever the
 * count is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using FindingLoveGame;
using QFramework;
using System;

public class SoundManager : AbstractFindLoveGameController
{
    /// <summary>
    /// Two separate sources let effect volume and music volume follow SFXSwitch and MusicSwitch on
    /// their own.
    /// </summary>
    AudioSource _audSFX;
    AudioSource _audBGM;
    AudioClip _bgm;
    private Transform _hangBtn;
    /// <summary>
    /// Local copy of HangNumber, kept current by the listener registered in OnEnable and read every
    /// frame in Update.
    /// </summary>
    int _limit;

    IGameModel _mGameModel;
    IPlayerBaseModel _mPlayerBaseModel;
    private void Awake()
    {
        _mGameModel = this.GetModel<IGameModel>();
        _mPlayerBaseModel = this.GetModel<IPlayerBaseModel>();
        _hangBtn = GameObject.Find("HangBtn").transform;
        _bgm = Resources.Load<AudioClip>("Audio/music_bg");


    }

    private void OnEnable()
    {
        var playerBaseSystem = this.GetSystem<IPlayerBaseSystem>();
        // On a day change, the hang count is set back to 2 before _limit is read, so the dot
        // reflects the new count.
        if (TheGameUtils.JumpDay(playerBaseSystem))
        {
            _mPlayerBaseModel.HangNumber.Value = 2;
            Debug.Log("跨天刷新次数2次");
        }

        _limit = _mPlayerBaseModel.HangNumber.Value;
        _audSFX = gameObject.AddComponent<AudioSource>();
        _audBGM = gameObject.AddComponent<AudioSource>();
        _audBGM.clip = _bgm;
        _audBGM.loop = true;
        _audBGM.Play();

        this.RegisterEvent<PlayBGMusicEvent>(e =>
        {
            // This handler re-applies the stored MusicSwitch value to the music volume whenever
            // PlayBGMusicEvent is sent.
            _audBGM.volume = this.GetModel<IGameModel>().MusicSwitch.Value;
        }).UnRegisterWhenGameObjectDestroyed(gameObject);

        this.GetModel<IGameModel>().MusicSwitch.Register((value) =>
        {

            _audBGM.volume = value;
        }).UnRegisterWhenGameObjectDestroyed(gameObject);

        this.GetModel<IGameModel>().SFXSwitch.Register((value) =>
        {
            _audSFX.volume = value;
        }).UnRegisterWhenGameObjectDestroyed(gameObject);

        this.RegisterEvent<PlaySoundEvent>(PlaySound).UnRegisterWhenGameObjectDestroyed(gameObject);

        //更新挂机使用次数
        this.GetModel<IPlayerBaseModel>().HangNumber.Register((value) =>
        {
            _limit = value;
        }).UnRegisterWhenGameObjectDestroyed(gameObject);
    }

    private void Update()
    {
        if (_limit > 0)
        {
            RedPointSc.Instance.ShowRedPoint(_hangBtn);
        }
        else
        {
            RedPointSc.Instance.HideRedPoint(_hangBtn);
        }
    }

    /// <summary>
    /// Maps a sound type to a clip name under Resources/Audio; a type not listed here keeps the
    /// initial value of str.
    /// </summary>
    private string getSoundUrl(SoundType soundType)
    {
        string str = "";
        switch (soundType)
        {
            case SoundType.ClickSound:
                str = "button";
                break;
            case SoundType.OpenAndCloseSound:
                str = "openClose";
                break;
            case SoundType.WinSound:
                str = "win";
                break;
            case SoundType.FailSound:
                str = "fail";
                break;
            case SoundType.GetAwardSound:
                str = "getAward";
                break;
        }
        return str;
    }

    void Start(){}

    public void PlaySound(PlaySoundEvent e)
    {
        SoundType type = e.Type;
        AudioClip clip = Resources.Load<AudioClip>("Audio/" + getSoundUrl(type));
        // Effects play only when SFXSwitch equals exactly 1; the clip is loaded whether or not it
        // is then played.
        if (_mGameModel.SFXSwitch.Value == 1)
        {
            _audSFX.PlayOneShot(clip);
        }

    }
}
