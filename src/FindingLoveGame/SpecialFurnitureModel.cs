using System.Collections.Generic;
using UnityEngine;
using QFramework;

namespace FindingLoveGame
{
    public class SpecialFurnitureModel : AbstractModel, ISpecialFurnitureModel
    {
        protected override void OnInit()
        {
            // Storage Load gets the current property value as its fallback, which is still null at
            // this point, so with no saved data the dictionary stays null.
            SpecialFurnitureDict = this.GetUtility<IStorage>().Load<Dictionary<string, SingleSpecialFurniture>>("SpecialFurnitureDict", SpecialFurnitureDict);
        
        }

        public Dictionary<string, SingleSpecialFurniture> SpecialFurnitureDict { get; set; }
    }
}
