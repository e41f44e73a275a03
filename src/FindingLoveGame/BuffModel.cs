/*
 * Keeps buff intensities keyed by the buff id as a string, restored from storage under "Buffs" on
 * init. Every write through CreateOrUpdateBuff is persisted at once.
 */
using System.Collections.Generic;
using QFramework;

namespace FindingLoveGame
{
    public class BuffModel: AbstractModel,IBuffModel
    {
        
        private IStorage mStorage;

        protected override void OnInit()
        {
            mStorage = GetUtility<IStorage>();
            Buffs = mStorage.Load<Dictionary<string, int>>("Buffs",Buffs);
        }

        public void SaveBuff()
        {
            mStorage.Save("Buffs",Buffs);
        }
        
        /// <summary>
        /// With isAdd the new intensity is added to the stored one; otherwise it replaces it. For
        /// example, a stored 5 with intensity 3 gives 8 with isAdd and 3 without. A missing id is
        /// inserted as given, and both paths save.
        /// </summary>
        public void CreateOrUpdateBuff(int buffId, int intensity,bool isAdd = false)
        {
            if (Buffs.ContainsKey(buffId.ToString()))
            {
                var old = Buffs[buffId.ToString()];
                if (isAdd)
                {
                    intensity += old;
                }
                Buffs[buffId.ToString()] = intensity;
            }
            else
            {
                Buffs.Add(buffId.ToString(),intensity);
            }
            SaveBuff();
        }
        
        
        
        /// <summary>
        /// Returns the model's own dictionary, so edits made through it are not persisted until
        /// something calls SaveBuff.
        /// </summary>
        public Dictionary<string, int> GetAllBuff()
        {
           return Buffs;
        }
 
        /// <summary>
        /// Yields 0 when Buffs is null or the id has no entry, so callers can add the result
        /// without checks.
        /// </summary>
        public int GetBuffAddition(int buffId)
        {
            var value = 0;
            if (Buffs != null && Buffs.TryGetValue(buffId.ToString(), out var rawValue))
            {
                value = rawValue;
            }
            return value;
        }

        public Dictionary<string, int> Buffs { get; set; } = new Dictionary<string, int>();
    }
}
