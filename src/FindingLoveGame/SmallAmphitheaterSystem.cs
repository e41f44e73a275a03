/*
 * Spawns small amphitheater entries on a timer, picking each one at random from the theatre config
 * with its weight as the chance. Update does nothing until GameStartEvent sets mStarted. It spawns
 * once the interval has passed since the last spawn and keeps the active entries in mInfos by
 * config id. Only one Normal entry can be active at a time. Spawning pauses once two Reward
 * entries and a Normal one are active. SmallAmphitheaterOverEvent removes an entry and resumes
 * spawning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using QFramework;
using UnityEngine;
using Random = UnityEngine.Random;

namespace FindingLoveGame
{
	public class SmallAmphitheaterSystem : AbstractSystem, ISmallAmphitheaterSystem
	{
		private bool                                      mIsExistNormalType;
		private Dictionary<int, SmallAmphitheaterInfo>    mInfos;
		private DateTime                                  mGameStartTime { get; set; }
		private int                                       mIntervalTime      = 5;
		private bool                                      mStarted;
		private IReadOnlyTheatreConfigModel               mTheatreModel;
		private IReadOnlyGlobalConfigModel                mReadOnlyGlobalConfigModel;
		private int                                       mForceThing = -1;
		private List<int>                                 mWeightArr;
		private  List<int>                                mIdArr;
		private int                                       mAllWeightValue;
		private  Dictionary<int, SmallAmphitheaterConfig> mDict;

		private int mTriggerTime;
		public void SetTriggerTime(int time)
		{
			mTriggerTime = time;
			// A time of zero leaves the current interval unchanged.
			if (mTriggerTime!=0)
			{
				mIntervalTime = mTriggerTime;
			}
		}

		public void SetForceThing(int id)
		{
			// The id is a 1-based position in dictionary order, not a config Id. It is stored
			// 0-based, so an id of 0 gives -1, which Update treats as no forced choice.
			if (mDict.Count < id)
			{
				return;
			}
			mForceThing = id - 1;
		}
		
		protected override void OnInit()
		{
			mTheatreModel              = this.GetModel<IReadOnlyTheatreConfigModel>();
			mReadOnlyGlobalConfigModel = this.GetModel<IReadOnlyGlobalConfigModel>();
			// The global constant replaces the field's initial 5 seconds; SetTriggerTime can
			// override it later.
			mIntervalTime              = mReadOnlyGlobalConfigModel.GlobalConstDict[13].Value;
			mDict                      = mTheatreModel.SmallAmphitheaterDictById;
			CalculateWeightArr();
			mInfos = new Dictionary<int, SmallAmphitheaterInfo>();
			this.RegisterEvent<GameStartEvent>(e=>
			{
				mStarted = true;
				mGameStartTime = DateTime.Now;
			});

			this.RegisterEvent<SmallAmphitheaterOverEvent>(e =>
			{
				if (!mInfos.Keys.Contains(e.Id))
				{
					return;
				}
				SmallAmphitheaterInfo info = mInfos[e.Id];
				if (info == null)
				{
					return;
				}
				if (info.Type.Value == AmphitheaterType.Normal)
				{
					mIsExistNormalType = false;
				}
				mInfos.Remove(e.Id);
				if (!mStarted)
				{
					mStarted = true;
				}
			});
		}

		public void Update()
		{
			// mGameStartTime resets only when an entry is added, so a roll that adds nothing is
			// tried again on the next Update.
			if (mStarted && DateTime.Now - mGameStartTime > TimeSpan.FromSeconds(mIntervalTime))
			{
				// Random.Range with ints excludes the maximum, so the roll lies from 0 to the
				// weight total minus 1.
				int randomValue = Random.Range(0, mAllWeightValue);
				int index = GetSmallAmphitheaterIndex(randomValue);

				if (mForceThing != -1)
				{
					index = mForceThing;
				}
				
				SmallAmphitheaterConfig config = mDict[mIdArr[index]];
				if (!mInfos.TryGetValue(mIdArr[index], out SmallAmphitheaterInfo current))
				{
					// Entries that are not Normal are always added. A Normal entry is added only
					// if none is active. An id that is already active is skipped.
					if (config.Type != (int)AmphitheaterType.Normal || !mIsExistNormalType)
					{
						mInfos.Add(mIdArr[index], new SmallAmphitheaterInfo
						{
							Id          = new BindableProperty<int>{Value = config.Id},
							Name        = new BindableProperty<string>{Value = config.Name}, 
							Type        = new BindableProperty<AmphitheaterType>{Value = (AmphitheaterType)config.Type}, 
							Reward      = new BindableProperty<int>{Value = config.Reward},
							GoldFactor  = new BindableProperty<int>{Value = config.GoldFactor},
							Weight      = new BindableProperty<int>{Value = config.Weight},
						});
						this.SendEvent(new SpawnSmallAmphitheaterEvent{Info = mInfos[mIdArr[index]]});
						mGameStartTime = DateTime.Now;
					}
					
					if (!mIsExistNormalType && config.Type == (int)AmphitheaterType.Normal)
					{
						mIsExistNormalType = true;
					}
				}

				// Exactly two Reward entries plus an active Normal one stop the timer until an
				// over event restarts it.
				if (mInfos.Count(tmp => tmp.Value.Type.Value == AmphitheaterType.Reward) == 2 && mIsExistNormalType)
				{
					mStarted = false;
				}
			}
		}

		/// <summary>
		/// Builds running totals of the weights. Example: weights 3, 5 and 2 give 3, 8 and 10, and
		/// the total becomes 10. mAllWeightValue is never reset, so this relies on running once.
		/// </summary>
		private void CalculateWeightArr()
		{
			mWeightArr = new List<int>();
			mIdArr = new List<int>();
			foreach (var  item  in mDict)
			{
				mAllWeightValue += item.Value.Weight;
				mWeightArr.Add(mAllWeightValue);
				mIdArr.Add(item.Value.Id);
			}
		}

		private int GetSmallAmphitheaterIndex(int currentWeight)
		{
			// The first running total above the roll picks the slot. Example: with totals 3, 8 and
			// 10, a roll of 5 selects 8, index 1. The roll must be below the total or First
			// throws.
			int selectedWeight = mWeightArr.First(value => value > currentWeight);
			return mWeightArr.IndexOf(selectedWeight);
		}
	}

	/// <summary>
	/// Copy of one config row wrapped in bindable properties, sent with SpawnSmallAmphitheaterEvent
	/// and kept in mInfos while the entry is active.
	/// </summary>
	public class SmallAmphitheaterInfo
	{
		public BindableProperty<int> Id;
		
		public BindableProperty<string>  Name;
		
		public BindableProperty<AmphitheaterType>  Type;
		
		public BindableProperty<int> Reward;
		
		public BindableProperty<int> GoldFactor;
		
		public BindableProperty<int> Weight;
	}
}
