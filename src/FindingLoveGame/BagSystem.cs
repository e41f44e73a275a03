/*
 * Keeps item counts in the bag model's dictionary, keyed by the item id as a string. After every
 * change it writes the whole dictionary to storage under "BagDict". Adding creates an entry on
 * first use; removing only succeeds when enough is held.
 */
using System;
using Google.Protobuf.Collections;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class BagSystem : AbstractSystem, IBagSystem
    {
        IStorage mStorage;
        IBagModel mBagModel;
        protected override void OnInit()
        {
            mStorage = this.GetUtility<IStorage>();
            mBagModel = this.GetModel<IBagModel>();
        }

        public void AddGoods(int id, int count)
        {
            // Keys are strings, so id 7 lives under "7"; the count is added without any range
            // check.
            if (mBagModel.BagDict.ContainsKey(id.ToString()))
            {
                mBagModel.BagDict[id.ToString()].Count += count;
                
            }
            else
            {
                BagGoodsInfo newGoods = new BagGoodsInfo() { Count = count };
                mBagModel.BagDict.Add(id.ToString(), newGoods);
            }
            mStorage.Save<System.Collections.Generic.Dictionary<string, BagGoodsInfo>>("BagDict", mBagModel.BagDict);
        }

        public bool ReduceGoods(int id, int count)
        {
            if (mBagModel.BagDict.ContainsKey(id.ToString()))
            {
                // Removing 5 from a count of 3 returns false and leaves both the count and storage
                // untouched; a missing item also returns false.
                if (mBagModel.BagDict[id.ToString()].Count < count)
                {
                    return false;
                }
                mBagModel.BagDict[id.ToString()].Count -= count;
                mStorage.Save<System.Collections.Generic.Dictionary<string, BagGoodsInfo>>("BagDict", mBagModel.BagDict);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unknown ids read as 0 instead of throwing.
        /// </summary>
        public int GetGoodsCount(int id)
        {
            if (mBagModel.BagDict.ContainsKey(id.ToString()))
            {
                return mBagModel.BagDict[id.ToString()].Count;
            }
            return 0;
        }
    }

}
