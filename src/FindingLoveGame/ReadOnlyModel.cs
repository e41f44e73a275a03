/*
 * Declares three read-only configuration models. Each fills an int-keyed dictionary from a named
 * CSV table through CsvController when it is initialised. Until OnInit runs, each dictionary is
 * empty.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class ReadOnlyTheatreConfigModel : AbstractModel,IReadOnlyTheatreConfigModel
    {
        protected override void OnInit()
        {
            // Theatre rows are keyed by int id. The two flags are passed to LoadCsvData as given.
            SmallAmphitheaterDictById =CsvController.LoadCsvData<Common.SmallAmphitheaterConfig>("TheatreConfig", false, true);
        }

        public Dictionary<int,Common.SmallAmphitheaterConfig> SmallAmphitheaterDictById { get; private set; } = new Dictionary<int, Common.SmallAmphitheaterConfig>();
    }
    
    public class ReadOnlySmallFurnitureModel : AbstractModel,IReadOnlySmallFurnitureModel
    {
        protected override void OnInit()
        {
            SmallFurnitureDictById =CsvController.LoadCsvData<Common.SmallFurniture>("SmallFurniture", false, true);
        }

        public Dictionary<int,Common.SmallFurniture> SmallFurnitureDictById { get; private set; } = new Dictionary<int,Common.SmallFurniture>();
    }

    public class ReadOnlyGlobalConfigModel : AbstractModel,IReadOnlyGlobalConfigModel
    {
        protected override void OnInit()
        {
            // This load passes false for the last flag, unlike the other two tables.
            GlobalConstDict =CsvController.LoadCsvData<Common.GlobalConst>("Global_Const", false, false);
        }

        public Dictionary<int, Common.GlobalConst> GlobalConstDict { get; set; } = new Dictionary<int, Common.GlobalConst>();
    }
}
