/*
 * Reads and changes the player's stats in the player model and writes each change to storage under
 * a string key. Setup in OnInit starts Iq, Eq and Money from global config constants and then
 * replaces them with stored values. It also registers change handlers that save four properties
 * whenever anything assigns them. The other setters save explicitly right after they change a
 * value. Adding experience can raise the level several times in one call, following the scene
 * experience table and carrying over leftover experience.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Hall;
using QFramework;

namespace FindingLoveGame
{
	public class PlayerBaseSystem : AbstractSystem, IPlayerBaseSystem
	{
		private IPlayerBaseModel mPlayerBaseModel;

		private IStorage mStorage;
		protected override void OnInit()
		{
			mPlayerBaseModel = this.GetModel<IPlayerBaseModel>();
			mStorage         = this.GetUtility<IStorage>();
			
			// Because these handlers fire on any assignment, code elsewhere can change GuideId,
			// RealNameStatus, ChildGameTime or DailyBuyStrenTimes directly and the value is still
			// saved.
			mPlayerBaseModel.GuideId.Register((value) => { mStorage.Save("GuideId", mPlayerBaseModel.GuideId.Value); });
			mPlayerBaseModel.RealNameStatus.Register((value) =>
				{ mStorage.Save("RealNameStatus", mPlayerBaseModel.RealNameStatus.Value); });
			mPlayerBaseModel.ChildGameTime.Register((value) =>
				{ mStorage.Save("ChildGameTime", mPlayerBaseModel.ChildGameTime.Value); });
			mPlayerBaseModel.DailyBuyStrenTimes.Register((value) =>
				{ mStorage.Save("DailyBuyStrenTimes", mPlayerBaseModel.DailyBuyStrenTimes.Value); });
			
			IReadOnlyGlobalConfigModel globalConfigModel = this.GetModel<IReadOnlyGlobalConfigModel>(); 
			// The config values must be assigned before the Load calls below, because each current
			// value is passed to Load as its second argument.
			mPlayerBaseModel.Iq.Value    = globalConfigModel.GlobalConstDict[11].Value;
			mPlayerBaseModel.Eq.Value    = globalConfigModel.GlobalConstDict[10].Value;
			mPlayerBaseModel.Money.Value = globalConfigModel.GlobalConstDict[9].Value;
			
			mPlayerBaseModel.Iq.Value    = mStorage.Load("Iq", mPlayerBaseModel.Iq.Value);
			mPlayerBaseModel.Eq.Value    = mStorage.Load("Eq", mPlayerBaseModel.Eq.Value);
			mPlayerBaseModel.Money.Value = mStorage.Load("Money", mPlayerBaseModel.Money.Value);
		}


		public void SetLastTime(string timeStr)
		{
			mPlayerBaseModel.LastTime = timeStr;
			mStorage.Save("LastTime", mPlayerBaseModel.LastTime);
		}
		
		public string GetLastTime()
		{
			return mPlayerBaseModel.LastTime;
		}

		public int GetEq()
		{
			return mPlayerBaseModel.Eq.Value;
		}

		public void AddEq(int eq)
		{
			mPlayerBaseModel.Eq.Value += eq;
			mStorage.Save("Eq", mPlayerBaseModel.Eq.Value);
		}
		
		public int GetIq()
		{
			return mPlayerBaseModel.Iq.Value;
		}

		public void AddIq(int iq)
		{
			mPlayerBaseModel.Iq.Value += iq;
			mStorage.Save("Iq", mPlayerBaseModel.Iq.Value);
		}
		
		public int GetHangNumber()
		{
			return mPlayerBaseModel.HangNumber.Value;
		}
		
		public void SubHangNumber(int hangNumber)
		{
			mPlayerBaseModel.HangNumber.Value -= hangNumber;
			mStorage.Save("HangNumber", mPlayerBaseModel.HangNumber.Value);
		}
		
		public int GetStrength()
		{
			return mPlayerBaseModel.Strength;
		}
		
		public void SetStrength(int value)
		{
			mPlayerBaseModel.Strength = value;
			mStorage.Save("Strength", mPlayerBaseModel.Strength);
		}
		
		public void SetStrenCountTime(int second)
		{
			mPlayerBaseModel.StrenCountTime = second;
			mStorage.Save("StrenCountTime", mPlayerBaseModel.StrenCountTime);
		}

		public int GetLevel()
		{
			return mPlayerBaseModel.Level.Value;
		}
		
		public void SetLevel(int level)
		{
			mPlayerBaseModel.Level.Value = level;
			mStorage.Save("Level", mPlayerBaseModel.Level.Value);
		}
		
		public void AddExperience(int experience)
		{
			mPlayerBaseModel.Experience.Value += experience;
			// Level-ups run before the save, so the stored Experience is the leftover after any
			// thresholds are subtracted.
			CheckLevelUp();
			mStorage.Save("Experience", mPlayerBaseModel.Experience.Value);
		}
		
		/// <summary>
		/// Each call spends one level's threshold and then calls itself again. Example: levels 1
		/// and 2 need 100 and 150, and level 1 with 300 experience ends at level 3 with 50 left. If
		/// the table is null, the method returns without saving Level or Skin.
		/// </summary>
		private void CheckLevelUp()
		{
			Dictionary<int, SceneExp> sceneExpDict = MonoSingleton<LoadingGameConf>.Instance.GetSceneExpDict();
			if (sceneExpDict == null)
			{
				 return;
			}
			// A level with no entry ends the recursion; Level and Skin are saved here too.
			if (!sceneExpDict.ContainsKey(mPlayerBaseModel.Level.Value))
			{
				Debug.Log("等级已达上线");
				mStorage.Save("Level", mPlayerBaseModel.Level.Value);
				mStorage.Save("Skin", mPlayerBaseModel.Skin.Value);
				return;
			}
			SceneExp data = sceneExpDict[mPlayerBaseModel.Level.Value];
			int      exp  = data.Exp;
			
			string sceneUp = data.Sceneup;
			
			if (mPlayerBaseModel.Experience.Value >= exp)
			{
				mPlayerBaseModel.Experience.Value -= exp;
				mPlayerBaseModel.Level.Value++;
				// The skin becomes the Sceneup of the level that was just completed.
				mPlayerBaseModel.Skin.Value = sceneUp;
				CheckLevelUp();
			}
			else
			{
				// Level and Skin are written only once, when the recursion stops on a threshold
				// that has not been reached.
				mStorage.Save("Level", mPlayerBaseModel.Level.Value);
				mStorage.Save("Skin", mPlayerBaseModel.Skin.Value);
			}
		}

		public int GetExperience()
		{
			return mPlayerBaseModel.Experience.Value;
		}

		public string GetSkin()
		{
			return mPlayerBaseModel.Skin.Value;
		}
		
		/// <summary>
		/// The anim flag only controls whether CurrencyCollectEvent is sent; the money is added and
		/// saved either way.
		/// </summary>
		public void AddMoney(int money, bool anim = false)
		{
			mPlayerBaseModel.Money.Value += money;
			mStorage.Save("Money", mPlayerBaseModel.Money.Value);
			if (anim)
			{
				this.SendEvent<CurrencyCollectEvent>();
			}
		}

		public bool ReduceMoney(int money)
		{
			// A balance exactly equal to the cost is allowed and leaves zero. When the balance is
			// too low, nothing changes or is saved.
			if (mPlayerBaseModel.Money.Value < money)
			{
				Debug.Log("金币不足");
				return false;
			}
			mPlayerBaseModel.Money.Value -= money;
			mStorage.Save("Money", mPlayerBaseModel.Money.Value);
			return true;
		}

		public int GetMoney()
		{
			return mPlayerBaseModel.Money.Value;
		}

		public string GetFormatMoney()
		{
			return FormatUtils.FormatMoney(mPlayerBaseModel.Money.Value);
		}
	}
}
