/*
 * Keeps the ids of small furniture the player owns. The list is restored from storage on init and
 * saved after each new id is added.
 */
using System.Collections.Generic;
using QFramework;

namespace FindingLoveGame
{
    public class SmallFurnitureModel : AbstractModel,ISmallFurnitureModel
    {
        private IStorage mStorage;

        protected override void OnInit()
        {
            mStorage = GetUtility<IStorage>();
            SmallFurnitureList = mStorage.Load<List<int>>("SmallFurnitureList",SmallFurnitureList);
        }
        private void SaveSmallFurnitureList()
        {
            mStorage.Save("SmallFurnitureList",SmallFurnitureList);
        }
        /// <summary>
        /// A duplicate id returns early without saving. A new id is appended and the list is
        /// persisted.
        /// </summary>
        public void AddSmallFurniture(int smallId)
        {
            if (SmallFurnitureList.Contains(smallId))
            {
                return;   
            }
            SmallFurnitureList.Add(smallId);
            SaveSmallFurnitureList();
        }
        public List<int> SmallFurnitureList { get; set; } = new List<int>() ;
        /// <summary>
        /// AddSmallFurniture does not update this count, so it stays at its own value.
        /// </summary>
        public BindableProperty<int> SmallFurnitureCount { get; set; } = new BindableProperty<int>() {Value = 0};
    }
}
