// Stand-in for QFramework's UIKit (OpenPanel from Resources), its legacy AudioManager messages, AudioKit and
// ResMgr, with the example panel UISomePanelFromResources. A panel is a view of res/views opened under the
// level's node of a hidden "UIKitRoot"; music and sounds play on the AudioSources of an "AudioManager" object.
using System;
using UnityEngine;

namespace QFramework
{
    public enum UILevel { Common = 0 }

    public interface IUIData { }

    public abstract class UIPanel : MonoBehaviour { }

    public static class UIKit
    {
        static GameObject root;

        /// <summary>Instantiates the panel's prefab ("resources://Name" or the type's name) under the level's node and opens it.</summary>
        public static T OpenPanel<T>(UILevel canvasLevel = UILevel.Common, IUIData uiData = null, string assetBundleName = null, string prefabName = null) where T : UIPanel
        {
            const string fromResources = "resources://";
            var name = prefabName ?? typeof(T).Name;
            if (name.StartsWith(fromResources)) name = name.Substring(fromResources.Length);
            var prefab = Resources.Load<GameObject>(name) ?? throw new Exception($"UIKit: no panel prefab {name}");
            if (!root)
            {
                root = new GameObject("UIKitRoot", typeof(Canvas));
                UnityEngine.Object.DontDestroyOnLoad(root);
            }
            var level = root.transform.Find(canvasLevel.ToString()) ?? new GameObject(canvasLevel.ToString()).transform;
            level.SetParent(root.transform, false);
            var go = UnityEngine.Object.Instantiate(prefab, level);
            go.name = name;
            var panel = go.GetComponent<T>() ?? throw new Exception($"UIKit: {name} has no {typeof(T).Name}");
            Debug.Log($"[UIKit] open {name} ({canvasLevel})");
            return panel;
        }
    }

    /// <summary>ResKit's old entry point: assets come from res/ (see ResLoader), there is nothing to prepare.</summary>
    public static class ResMgr
    {
        public static void Init() { }
    }

    public class QMsg { }
    public class AudioSoundMsg : QMsg { public readonly string SoundName; public AudioSoundMsg(string soundName) { SoundName = soundName; } }
    public class AudioMusicMsg : QMsg
    {
        public readonly string MusicName;
        public readonly bool Loop;
        public AudioMusicMsg(string musicName, bool loop = true) { MusicName = musicName; Loop = loop; }
    }
    public class AudioStopMusicMsg : QMsg { }

    public class AudioManager : MonoBehaviour
    {
        static AudioManager instance;
        AudioSource music, sound;

        public static AudioManager Instance
        {
            get
            {
                if (instance) return instance;
                var go = new GameObject("AudioManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AudioManager>();
                instance.music = go.AddComponent<AudioSource>();
                instance.sound = go.AddComponent<AudioSource>();
                return instance;
            }
        }

        public void SendMsg(QMsg msg)
        {
            switch (msg)
            {
                case AudioSoundMsg s:
                    sound.PlayOneShot(Resources.Load<AudioClip>(s.SoundName));
                    break;
                case AudioMusicMsg m:
                    music.clip = Resources.Load<AudioClip>(m.MusicName);
                    music.loop = m.Loop;
                    music.Play();
                    break;
                case AudioStopMusicMsg _:
                    music.Stop();
                    break;
            }
        }
    }

    public static class AudioKit
    {
        public static void PlaySound(string soundName) => AudioManager.Instance.SendMsg(new AudioSoundMsg(soundName));
        public static void PlayMusic(string musicName, bool loop = true) => AudioManager.Instance.SendMsg(new AudioMusicMsg(musicName, loop));
    }
}

namespace QFramework.Example
{
    /// <summary>QFramework's example panel, loaded from Resources.</summary>
    public class UISomePanelFromResources : UIPanel { }
}
