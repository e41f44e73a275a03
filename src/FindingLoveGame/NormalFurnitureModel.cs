/*
 * Holds per-furniture level state keyed by name. The state is restored from storage on init, and
 * the fallback comes from the bundled NormalFurnitureDict JSON resource.
 */
using System.Collections.Generic;
using FindingLoveGame;
using Hall;
using Google.Protobuf.Collections;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class SingleNormalFurniture
    { 
        public int Id; 
        public int Level;
        public int Status;
        public int TotalLv;
    }
    
    public class NormalFurnitureModel : AbstractModel,INormalFurnitureModel
    {
        protected override void OnInit()
        {
            // With no saved data a new player gets the furniture of res NormalFurnitureDict.
            NormalFurnitureDict = GetUtility<IStorage>().Load<Dictionary<string, SingleNormalFurniture>>("NormalFurnitureDict",NormalFurnitureDict);
        }
        
        /// <summary>
        /// The initializer parses the resource when the model is constructed, so the TextAsset must
        /// exist under Resources before init runs.
        /// </summary>
        public Dictionary<string, SingleNormalFurniture> NormalFurnitureDict { get; set; } = LitJson.JsonMapper.ToObject<Dictionary<string, SingleNormalFurniture>>(Resources.Load<TextAsset>("NormalFurnitureDict").text);
 
    
        
        public BindableProperty<string> WhoLevel { get; set; } = new BindableProperty<string>();
    }
}
