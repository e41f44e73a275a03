/*
 * Changes the state of furniture suites in the model's NormalFurnitureDict and saves the whole
 * dictionary under "NormalFurnitureDict" after each call, even when the key is absent and nothing
 * changed. UnlockSuite sets Status to 1 and BuySuite sets it to 2. The two upgrade methods refuse
 * a suite whose Status is 1. Each upgrade raises TotalLv and publishes "type-TotalLv" to the
 * bindable WhoLevel, taking the type from the NormalSuite config entry for the suite's current Id.
 */
using System;
using System.Collections.Generic;
using Common;
using Google.Protobuf.Collections;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    /// <summary>
    /// GetNorSuiteDict hands out the model's own dictionary, so edits made through it bypass the
    /// saving the other methods do.
    /// </summary>
    public interface INormalFurnitureSystem : ISystem
    {
        /// <summary>
        /// 解锁至置灰
        /// </summary>
        /// <param name="suiteKey">家具套装key</param>
        void UnlockSuite(string suiteKey);

        /// <summary>
        /// 置灰至购买
        /// </summary>
        /// <param name="suiteKey">家具套装key</param>
        void BuySuite(string suiteKey);
        
        /// <summary>
        /// 家具升级
        /// </summary>
        /// <param name="suiteKey">家具key suiteId 升级套装Id</param>
        void UpdateSuite(string suiteKey, int suiteId);

        /// <summary>
        /// 家具升级
        /// </summary>
        /// <param name="suiteKey">家具key level 升级套装Lv等级</param>
        void AddSuiteLevel(string suiteKey, int level);

        Dictionary<string, SingleNormalFurniture> GetNorSuiteDict();
    }

    public class NormalFurnitureSystem : AbstractSystem, INormalFurnitureSystem
    {
        INormalFurnitureModel mNormalFurnitureModel;
        IStorage mStorage;

        protected override void OnInit()
        {
            mNormalFurnitureModel = this.GetModel<INormalFurnitureModel>();
            mStorage = this.GetUtility<IStorage>();
        }

        /// <summary>
        /// Sets Status 1 whatever the previous value was, including 2.
        /// </summary>
        public void UnlockSuite(string key)
        {
            if (mNormalFurnitureModel.NormalFurnitureDict.ContainsKey(key))
            {
                mNormalFurnitureModel.NormalFurnitureDict[key].Status = 1;
            }

            mStorage.Save<System.Collections.Generic.Dictionary<string, SingleNormalFurniture>>(
                "NormalFurnitureDict", mNormalFurnitureModel.NormalFurnitureDict);
        }

        public void BuySuite(string key)
        {
            if (mNormalFurnitureModel.NormalFurnitureDict.ContainsKey(key))
            {
                mNormalFurnitureModel.NormalFurnitureDict[key].Status = 2;
            }

            mStorage.Save<System.Collections.Generic.Dictionary<string, SingleNormalFurniture>>(
                "NormalFurnitureDict", mNormalFurnitureModel.NormalFurnitureDict);
        }

        public void UpdateSuite(string key, int suiteId)
        {
            if (mNormalFurnitureModel.NormalFurnitureDict.ContainsKey(key))
            {
                // Only Status 1 is rejected; any other value, 0 or 2 included, passes.
                if (mNormalFurnitureModel.NormalFurnitureDict[key].Status == 1)
                {
                    Debug.Log("家具尚未购买");
                    return;
                }

                // Switching to a new suite Id resets Level to 0 but keeps counting TotalLv, e.g.
                // TotalLv 3 becomes 4.
                mNormalFurnitureModel.NormalFurnitureDict[key].Id = suiteId;
                mNormalFurnitureModel.NormalFurnitureDict[key].Level = 0;
                mNormalFurnitureModel.NormalFurnitureDict[key].TotalLv++;

                //1升到2就是存一个 3升到4就是存一个
                Common.NormalSuite suite = Hall.LoadingGameConf.Instance.NormalSuiteDictById[mNormalFurnitureModel.NormalFurnitureDict[key].Id];
                // The config lookup uses the Id just assigned, so suite type 3 with TotalLv 4
                // publishes "3-4".
                mNormalFurnitureModel.WhoLevel.Value = string.Format("{0}-{1}", suite.Type,
                    mNormalFurnitureModel.NormalFurnitureDict[key].TotalLv);
                
            }

            mStorage.Save<System.Collections.Generic.Dictionary<string, SingleNormalFurniture>>(
                "NormalFurnitureDict", mNormalFurnitureModel.NormalFurnitureDict);
        }

        public void AddSuiteLevel(string key, int level)
        {
            if (mNormalFurnitureModel.NormalFurnitureDict.ContainsKey(key))
            {
                if (mNormalFurnitureModel.NormalFurnitureDict[key].Status == 1)
                {
                    // The same status check as UpdateSuite, but logged as an error here.
                    Debug.LogError("家具尚未购买");
                    return;
                }
                // Level takes the given value rather than being incremented, while TotalLv rises
                // by one per call, so calling with level 2 twice raises TotalLv by 2.
                mNormalFurnitureModel.NormalFurnitureDict[key].Level = level;
                mNormalFurnitureModel.NormalFurnitureDict[key].TotalLv++;

                //1升到2就是存一个 3升到4就是存一个
                Common.NormalSuite suite = Hall.LoadingGameConf.Instance.NormalSuiteDictById[mNormalFurnitureModel.NormalFurnitureDict[key].Id];
                mNormalFurnitureModel.WhoLevel.Value = string.Format("{0}-{1}", suite.Type,
                    mNormalFurnitureModel.NormalFurnitureDict[key].TotalLv);
            }

            mStorage.Save<System.Collections.Generic.Dictionary<string, SingleNormalFurniture>>(
                "NormalFurnitureDict", mNormalFurnitureModel.NormalFurnitureDict);
        }

        /// <summary>
        /// 逻辑使用
        /// </summary>
        public Dictionary<string, SingleNormalFurniture> GetNorSuiteDict()
        {
            // Returns the model's dictionary itself, not a copy, so changes made through it reach
            // storage only when one of the methods above saves.
            return mNormalFurnitureModel.NormalFurnitureDict;
        }
    }
}
