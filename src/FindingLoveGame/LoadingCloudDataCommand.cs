/*
 * Command that chooses which save the game starts from and then builds the save-backed models.
 * When online, it requests the cloud archive and compares it with the local SaveData.es3 by the UT
 * value stored in each. When offline, it uses the local file and first saves a Version entry if no
 * file exists. Both paths end the same way: cache the file, call FindingLoveGame.InitData, pass
 * the net status to SaveDataManager, and invoke the wait callback.
 */
using System;
using System.Collections.Generic;
using Flove;
using Google.Protobuf;
using LitJson;
using Network;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class LoadingCloudDataCommand : AbstractCommand
    {
        private NetStatus status;

        private Action mWaitAction;


        public LoadingCloudDataCommand(NetStatus st, Action waitAction)
        {
            status = st;
            mWaitAction = waitAction;
        }

        protected override void OnExecute()
        {
            // When online, the rest of the work runs in GetArchiveCallBack once the reply arrives,
            // so mWaitAction is deferred until then.
            if (status == NetStatus.Online)
            {
                HTTPController.SendHttpReq("get-archive", NetworkFun.GetIns.GETUserAuth(), GetArchiveCallBack);
            }
            else
            {
                if (!ES3.FileExists("SaveData.es3"))
                {
                    // When no local save file exists, a Version key of 100 is saved before the
                    // file is cached.
                    ES3.Save<int>("Version", 100);
                }

                ES3.CacheFile("SaveData.es3");
                RefreshSave();
                MonoSingleton<SaveDataManager>.Instance.SetOnlineStatus(status);
                mWaitAction?.Invoke();
            }
        }

        /// <summary>
        /// Handles the archive reply. Code 1 means a cloud save exists; a null reply or any other
        /// code falls back to the local file.
        /// </summary>
        private void GetArchiveCallBack(byte[] msg)
        {
            var rsp = NetUtilsEx.Deserialize<Flove.Archive>(msg);
            Log.I("服务端版本号{0}", rsp?.Version);
            Log.I("GetArchiveCallBack:{0}", rsp?.Code);
            if (rsp != null && rsp.Code == 1)
            {
                //有存档
                Debug.Log("读档");
                // The archive is a JSON object of strings, and its GameData entry holds the raw
                // save text.
                var cloudData = JsonMapper.ToObject<Dictionary<string, string>>(rsp.Archive_)["GameData"];
                string localData = "";
                if (ES3.FileExists("SaveData.es3"))
                {
                    //本地有存档
                    localData = ES3.LoadRawString("SaveData.es3");
                    ES3.CacheFile("SaveData.es3");
                    // UT is read from the cached local file first and defaults to "0" when it is
                    // absent.
                    string localVersion = this.GetUtility<IStorage>().Load<string>("UT", "0");
                    // The cloud text is then written and recached so the second UT read reflects
                    // the cloud save; localData keeps the old text in case it has to be restored.
                    ES3.SaveRaw(cloudData);
                    ES3.CacheFile("SaveData.es3");
                    ES3.LoadRawString("SaveData.es3");
                    ES3.CacheFile("SaveData.es3");
                    string cloudVersion = this.GetUtility<IStorage>().Load<string>("UT", "0");
                    // Example: local UT 120 with cloud UT 150 keeps the cloud save, while local
                    // 150 with cloud 120 writes localData back. A tie keeps the cloud save. Both
                    // values must parse as ints, or Convert.ToInt32 throws.
                    if (Convert.ToInt32(localVersion) <= Convert.ToInt32(cloudVersion))
                    {
                        //云端可以使用
                        RefreshSave();
                    }
                    else
                    {
                        // The local save is newer, so its raw text overwrites the cloud copy that
                        // was just written.
                        ES3.SaveRaw(localData);
                    }
                }
                else
                {
                    // There is no local file, so the cloud save is taken as it is.
                    ES3.SaveRaw(cloudData);
                }
            }
            else
            {
                Debug.Log("无存档2");
                if (!ES3.FileExists("SaveData.es3"))
                {
                    ES3.Save<int>("Version", 100);
                }
            }

            // Shared tail for every reply: recache whichever file now stands, build the models,
            // then release the waiter. In the branch that keeps the cloud save, RefreshSave has
            // already run once and runs again here.
            ES3.CacheFile("SaveData.es3");
            RefreshSave();
            MonoSingleton<SaveDataManager>.Instance.SetOnlineStatus(status);
            mWaitAction?.Invoke();
        }

        /// <summary>
        /// Rebuilds the save-backed models by calling FindingLoveGame.InitData.
        /// </summary>
        private void RefreshSave()
        {
            Debug.Log("fresh");
            FindingLoveGame.InitData();
        }
    }
}
