/*
 * Holds the music and sound-effect switches, starting at 1 and restored from storage on init. Each
 * switch is written back to storage whenever its value changes.
 */
using FindingLoveGame;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class GameModel : AbstractModel,IGameModel
    {
        /// <summary>
        /// 音乐开关
        /// </summary>
        public BindableProperty<int> MusicSwitch { get; set; } = new BindableProperty<int>(){Value = 1};
        
        /// <summary>
        /// 音效开关
        /// </summary>
        public BindableProperty<int> SFXSwitch { get; set; } = new BindableProperty<int>(){Value = 1};

        private IStorage mStorage;

        protected override void OnInit()
        {
            mStorage = GetUtility<IStorage>();
            MusicSwitch.Value = mStorage.Load<int>("MusicSwitch",MusicSwitch.Value);
            SFXSwitch.Value = mStorage.Load<int>("SFXSwitch",SFXSwitch.Value);
            
            // The handlers are registered after loading, so the loads above do not trigger these
            // writes. Each later change saves the new value under its own key.
            MusicSwitch.Register(value =>
            {
                mStorage.Save("MusicSwitch", MusicSwitch.Value);
            });
            
            SFXSwitch.Register(value =>
            {
                mStorage.Save("SFXSwitch", SFXSwitch.Value);
            });
        }
    }
}
