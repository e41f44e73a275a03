using System.Collections.Generic;
using UnityEngine;
using QFramework;

namespace FindingLoveGame
{
    public class SpecialFurnitureModel : AbstractModel, ISpecialFurnitureModel
    {
        protected override void OnInit()
        {
            // Storage Load gets the current property value as its fallback: with no saved data a new
            // player gets the furniture of res SpecialFurnitureDict.
            SpecialFurnitureDict = this.GetUtility<IStorage>().Load<Dictionary<string, SingleSpecialFurniture>>("SpecialFurnitureDict", SpecialFurnitureDict);
        
        }

        public Dictionary<string, SingleSpecialFurniture> SpecialFurnitureDict { get; set; } = LitJson.JsonMapper.ToObject<Dictionary<string, SingleSpecialFurniture>>(Resources.Load<TextAsset>("SpecialFurnitureDict").text);
    }
}
