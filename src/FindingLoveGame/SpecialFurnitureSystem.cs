/*
 * Reads and changes the special furniture entries that the model keeps in a dictionary by string
 * key. Lookups return null for unknown keys. Updates change the stored entry in place and then
 * save the whole dictionary under one storage key.
 */
using System.Collections.Generic;
using QFramework;

namespace FindingLoveGame
{
    public class SpecialFurnitureSystem:AbstractSystem,ISpecialFurnitureSystem
    {
        private ISpecialFurnitureModel mSpecialFurnitureModel;
        private IStorage               mStorage;
       

        protected override void OnInit()
        {
            mSpecialFurnitureModel = this.GetModel<ISpecialFurnitureModel>();
            mStorage    = this.GetUtility<IStorage>();
        }

        public SingleSpecialFurniture GetSingleSpecialFurnitureData(string key)
        {
            if (mSpecialFurnitureModel.SpecialFurnitureDict.ContainsKey(key))
            {
                return mSpecialFurnitureModel.SpecialFurnitureDict[key];
            }

            return null;
        }

        public void UpdateFurniture(string key, int suiteId)
        {
             if (mSpecialFurnitureModel.SpecialFurnitureDict.ContainsKey(key))
             {
                 // Each update records the new suite id and raises the level by one. The
                 // dictionary is saved even when the key is missing.
                 mSpecialFurnitureModel.SpecialFurnitureDict[key].Id = suiteId;
                 mSpecialFurnitureModel.SpecialFurnitureDict[key].Level++;
             }
             mStorage.Save("SpecialFurnitureDict",mSpecialFurnitureModel.SpecialFurnitureDict);
        }

        public void Unlock(string key)
        {
            if (mSpecialFurnitureModel.SpecialFurnitureDict.ContainsKey(key))
            {
                mSpecialFurnitureModel.SpecialFurnitureDict[key].UnClock = 1;
            }
            mStorage.Save("SpecialFurnitureDict",mSpecialFurnitureModel.SpecialFurnitureDict);
        }

        public Dictionary<string,SingleSpecialFurniture> GetSpeSuiteDict()
        {
            // Returns the model's own dictionary, so changes made through it are stored only when
            // a later UpdateFurniture or Unlock call saves.
            return  mSpecialFurnitureModel.SpecialFurnitureDict;
        }
    }
}
