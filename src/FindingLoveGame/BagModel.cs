/*
 * Holds the bag's goods as BagGoodsInfo counts keyed by string, restored from storage under
 * "BagDict" on init, with the empty initial dictionary passed as the fallback.
 */
using System.Collections.Generic;
using FindingLoveGame;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class BagGoodsInfo
    {
        public int Count;
    }
    public class BagModel : AbstractModel,IBagModel
    {

        private IStorage mStorage;

        protected override void OnInit()
        {
            mStorage = GetUtility<IStorage>();
            BagDict = mStorage.Load<Dictionary<string, BagGoodsInfo>>("BagDict", BagDict);
        }

        public Dictionary<string,BagGoodsInfo> BagDict { get; set; } = new Dictionary<string, BagGoodsInfo>();
    }
}
