/*
 * Tracks unlocked NPCs as status values keyed by id string. The data is restored from storage on
 * init and saved on each unlock.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class NpcModel : AbstractModel,INpcModel
    {
        private IStorage mStorage;
        
        protected override void OnInit()
        {
            mStorage = GetUtility<IStorage>();
            NpcDict = mStorage.Load("NpcDict", NpcDict);
        }

        private void SaveNpcDict()
        {
            mStorage.Save("NpcDict",NpcDict);
        }
        
        public Dictionary<string, int> NpcDict { get; private set; } = new Dictionary<string, int>();
        public BindableProperty<int> UnlockNpcCount { get;} = new BindableProperty<int>(){Value = 0};

        /// <summary>
        /// Add throws on an id that is already present. After a successful add, the count is set to
        /// the dictionary's size and the dictionary is saved.
        /// </summary>
        public void UnlockNpc(string id, int count)
        {
            NpcDict.Add(id,count);
            UnlockNpcCount.Value = NpcDict.Count;
            SaveNpcDict();
        }

        /// <summary>
        /// Ids with no entry report status 0, and unlocked ids report the stored count.
        /// </summary>
        public int GetNpcStatus(string id)
        {
            if (NpcDict.ContainsKey(id))
            {
                return NpcDict[id];
            }
            return 0;
        }
    }
}
