/*
 * Plain row types with public get/set properties; LoadingGameConf passes each one to
 * CsvController.LoadCsvData with a table name and keeps the resulting int-keyed dictionaries.
 */
using System;

namespace Common {
    public class Profession {
		public String Job_ID { get; set;}
		public String Job_Quality { get; set;}
		public String Job_Desc { get; set;}
		public String Job_LV { get; set;}
		public String Job_Title { get; set;}
		public String Job_Salary { get; set;}
		public String Job_Req1 { get; set;}
		public String Job_Req2 { get; set;}
		public String Job_Req_Exp { get; set;}
		public String Job_Event { get; set;}

    };



    public class GlobalConst {

		public String STR_key { get; set;}
		public int Value { get; set;}

    };




    public class SceneExp {

		public int Level { get; set;}
		public int Exp { get; set;}
		public String Sceneup { get; set;}

    };




    /// <summary>
    /// NormalFurniture table row; LoadingGameConf also indexes these rows by Id with
    /// Dictionary.Add, so each Id must be unique in that table.
    /// </summary>
    public class NormalSuite {

		public int Id { get; set;}
		public String Name { get; set;}
		public String Icon { get; set;}
		public String MainIcon { get; set;}
		public int NextId { get; set;}
		public int SceneValue { get; set;}
		public String UpLevel { get; set;}
		public int Exp { get; set;}
		public int Type { get; set;}
		public String TypeName { get; set;}
		public int BuffID { get; set;}
		public String BuffValue { get; set;}

    };




    /// <summary>
    /// SpecialFurniture table row; SpecialFurnitureCell shows CallreqItem and CallreqItemCount as
    /// the item and amount needed while locked, and UpLevelItem and UpLevelVount once unlocked, and
    /// loads Icon through ResLoader under the name jzjj.
    /// </summary>
    public class SpecialSuite {

		public int Id { get; set;}
		public String Name { get; set;}
		public String Desc { get; set;}
		public String Icon { get; set;}
		public String MainIcon { get; set;}
		public int NextId { get; set;}
		public int CallreqItem { get; set;}
		public int CallreqItemCount{ get; set;}
		public int UpLevelItem{ get; set;}
		public int UpLevelVount { get; set;}
		public int Exp { get; set;}

		public int BuffId { get; set;}
		public int BuffValue { get; set;}
		public String BuffDesc { get; set;}




		public int Type { get; set;}
		public String TypeName { get; set;}

    };





}
