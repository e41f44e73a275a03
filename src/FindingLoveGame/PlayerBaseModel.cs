/*
 * Holds the player's base stats and progress as plain and bindable properties. OnInit loads each
 * stored key, using the property's current value as the fallback. Among these properties, only
 * HangNumber registers a handler that saves it on change. OnRefresh repeats the same loading, so
 * stored values overwrite the ones in memory.
 */
using FindingLoveGame;
using Hall;
using QFramework;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace FindingLoveGame
{
    public class PlayerBaseModel : AbstractModel,IPlayerBaseModel
    {
        private IStorage mStorage;
        private IReadOnlyGlobalConfigModel mReadonlyGlobalConfigModel;

        /// <summary>
        /// Because each load uses the current value as its default, a key missing from storage
        /// keeps whatever is in memory. For example, Level stays 1 on a fresh save. After a
        /// refresh, a missing key keeps its last value instead of resetting.
        /// </summary>
        protected override void OnInit()
        {
            mStorage = GetUtility<IStorage>();
            LastTime = mStorage.Load<string>("LastTime", LastTime);
            Experience.Value = mStorage.Load<int>("Experience", Experience.Value);
            Level.Value = mStorage.Load<int>("Level", Level.Value);
            Skin.Value = mStorage.Load<string>("Skin", Skin.Value);
            // Strength and StrenCountTime are plain ints, so changing them raises no change
            // notifications.
            Strength = mStorage.Load<int>("Strength", Strength);
            StrenCountTime = mStorage.Load<int>("StrenCountTime", StrenCountTime);

            GuideId.Value = mStorage.Load<int>("GuideId", GuideId.Value);
            RealNameStatus.Value = mStorage.Load<int>("RealNameStatus", RealNameStatus.Value);
            ChildGameTime.Value = mStorage.Load<int>("ChildGameTime", ChildGameTime.Value);
            HangNumber.Value = mStorage.Load<int>("HangNumber", HangNumber.Value);
            DailyBuyStrenTimes.Value = mStorage.Load<int>("DailyBuyStrenTimes", DailyBuyStrenTimes.Value);

            // Registered after the load, so restoring the value does not write it back.
            HangNumber.Register(value =>
            {
                mStorage.Save("HangNumber", HangNumber.Value);
            });
        }

        public string LastTime { get; set; }

        public void OnRefresh()
        {
            OnInit();
        }

        public int StrenCountTime { get; set; }
        public BindableProperty<int> Experience { get; set; } = new BindableProperty<int>(){Value = 0};
        public BindableProperty<int> Level { get; set; } = new BindableProperty<int>(){Value = 1};
        public BindableProperty<string> Skin { get; set; } = new BindableProperty<string>(){Value = "bg_gdf"};
        public int Strength { get; set; } = 3;
        /// <summary>
        /// Iq, Eq and Money are not loaded in OnInit and start at 0 here.
        /// </summary>
        public BindableProperty<int> Iq { get; set; } = new BindableProperty<int>();
        public BindableProperty<int> Eq { get; set; } = new BindableProperty<int>();
        public BindableProperty<int> Money { get; set; } = new BindableProperty<int>();
        public BindableProperty<int> GuideId { get; set; } = new BindableProperty<int>(){Value = 0};
        public BindableProperty<int> RealNameStatus { get; set; } = new BindableProperty<int>(){Value = 0};
        public BindableProperty<int> ChildGameTime { get; set; } = new BindableProperty<int>(){Value = 0};
        public BindableProperty<int> HangNumber { get; set; } = new BindableProperty<int>(){Value = 2};
        public BindableProperty<int> DailyBuyStrenTimes { get; set; } = new BindableProperty<int>(){Value = 0};
    }
}
