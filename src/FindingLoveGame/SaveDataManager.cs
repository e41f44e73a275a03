/*
 * Singleton that saves game state on timers and on app lifecycle events, sending a SaveDataCommand
 * for each save. Start caches the player and save systems and launches two loops. One loop saves
 * offline every 60 seconds; the other saves every 15 minutes with the net status set by
 * LoadingCloudDataCommand. On pause it records the time and stamina state and then saves offline.
 * On quit it records the same data and saves with the stored status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Flove;
using Google.Protobuf.WellKnownTypes;
using LitJson;
using Network;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class SaveDataManager : MonoSingleton<SaveDataManager>, IController
    {
		/// <summary>
		/// Holds the status passed in by LoadingCloudDataCommand; until that call it keeps the
		/// enum's default value.
		/// </summary>
		private NetStatus _onlineState;
        private IGameSaveSystem mGameSaveSystem;
        private IPlayerBaseSystem mPlayerBaseSystem;
		
        public void SetOnlineStatus(NetStatus value)
        {
            _onlineState = value;
        }

        void Start()
        {
            mPlayerBaseSystem = this.GetSystem<IPlayerBaseSystem>();
            mGameSaveSystem = this.GetSystem<IGameSaveSystem>();
            // The coroutines are started by name, so the methods SaveData and UploadData must keep
            // these exact names.
            StartCoroutine("SaveData");
            StartCoroutine("UploadData");
        }

        IEnumerator SaveData()
        {
            WaitForSeconds waitTime = new WaitForSeconds(60);
            // The loop runs while the transform exists, and the first save happens only after the
            // first wait.
            while (this.transform)
            {
                yield return waitTime;
                SaveAllData(NetStatus.Offline);
            }
        }

        IEnumerator UploadData()
        {
            // 60 * 15 seconds, which is 900 seconds or 15 minutes.
            WaitForSeconds waitTime = new WaitForSeconds(60 * 15);
            while (this.transform)
            {
                yield return waitTime;
                SaveAllData(_onlineState);
            }
        }
        void SaveAllData(NetStatus state)
        {
            this.SendCommand(new SaveDataCommand(state));
        }
		#region 离线收益
		void OnApplicationPause(bool isPause)
        {
            Debug.Log("OnApplicationPause");
            if (isPause)
            {
                // RewardListener later reads this stored time back with ToInt to decide whether to
                // show a resume splash.
                mPlayerBaseSystem.SetLastTime(GetOfflineTimeToString());
                //保存体力数据
                if (StrengthGOSc.Instance)
                {
                    this.GetSystem<IPlayerBaseSystem>().SetStrenCountTime(StrengthGOSc.Instance.StrenCountTime);
                    this.GetSystem<IPlayerBaseSystem>().SetStrength(StrengthGOSc.Instance.CurrStrenNum);
                }
            }
            else
            {
                print("离线时间：" + mPlayerBaseSystem.GetLastTime());
            }

            // An offline save runs on both pause and resume.
            SaveAllData(NetStatus.Offline);
        }

        private void OnApplicationQuit()
        {
            mPlayerBaseSystem?.SetLastTime(GetOfflineTimeToString());
            //保存体力数据
            if (StrengthGOSc.Instance)
            {
                this.GetSystem<IPlayerBaseSystem>().SetStrenCountTime(StrengthGOSc.Instance.StrenCountTime);
                this.GetSystem<IPlayerBaseSystem>().SetStrength(StrengthGOSc.Instance.CurrStrenNum);
            }
            // Unlike pause, quit saves with the stored status rather than Offline.
            SaveAllData(_onlineState);
        }


        // 记录离线时间
        public string GetOfflineTimeToString()
        {
            return Utils.TimeUtils.TimeHelper.ConvertDateTime(DateTime.Now);
        }

        IArchitecture IBelongToArchitecture.GetArchitecture()
        {
            return FindingLoveGame.Interface;
        }
		#endregion
    }
}
