/*
 * Loads every config table through CsvController into int-keyed dictionaries held by one
 * MonoSingleton, then builds extra lookups: small furniture by GuideId and by BuffId, and normal
 * furniture by Id. LoadingCsv must run before any getter or public dictionary is read, since until
 * then they are null. The getters hand out the stored dictionaries themselves, so changes made by
 * one caller are seen by all. Chapter configs are loaded last, from inside LoadingCsv.
 */
using System.Collections.Generic;
using UnityEngine;
using QFramework;

namespace Hall
{
    public class LoadingGameConf : MonoSingleton<LoadingGameConf>
    {
        private Dictionary<int, Common.Profession> professionsDict;
        private Dictionary<int, Common.GlobalConst> globalConstDict;
        private Dictionary<int, Common.SceneExp> sceneExpDict;
        private Dictionary<int, Common.NormalSuite> normalSuiteDict;
        private Dictionary<int, Common.SpecialSuite> specialSuiteDict;

        /// <summary>
        /// Same SpecialFurniture table as specialSuiteDict but loaded with the last flag true;
        /// SpecialFurnitureCell looks rows up here by the Id from ISpecialFurnitureSystem.
        /// </summary>
        public Dictionary<int, Common.SpecialSuite> SpecialSuiteDictById;

        private Dictionary<int, Common.NpcConfig> npcConfigDict;
        private Dictionary<int, Common.SmallFurniture> smallFurnitureDict;
        private Dictionary<int, Common.JobConfig> jobConfigDict;
        /// <summary>
        /// Every row sharing a BuffId lands in the same list.
        /// </summary>
        public Dictionary<int, List<Common.SmallFurniture>> SmallFurnitureDictByBuffId;
        /// <summary>
        /// One row per GuideId; TwoDEventListener looks rows up here by an event's Id.
        /// </summary>
        public Dictionary<int, Common.SmallFurniture> SmallFurnitureDictByGuideId;
        public Dictionary<int, Common.NormalSuite> NormalSuiteDictById;
        public Dictionary<int, Common.EventCfg> EventCfgDic;
        public Dictionary<int, Common.MainTskCfg> MainTskCfgs;
        public Dictionary<int, Common.NormalTskCfg> NormalTskCfgs;
        public Dictionary<int, Common.GuideCfg> GuideCfgs;

        public void LoadingCsv()
        {
            // Of all these loads, only Profession sets the first flag and SpecialSuiteDictById the
            // second.
            professionsDict = CsvController.LoadCsvData<Common.Profession>("Profession", true, false);
            globalConstDict = CsvController.LoadCsvData<Common.GlobalConst>("Global_Const", false, false);
            sceneExpDict = CsvController.LoadCsvData<Common.SceneExp>("HouseLv", false, false);
            normalSuiteDict = CsvController.LoadCsvData<Common.NormalSuite>("NormalFurniture", false, false);
            specialSuiteDict = CsvController.LoadCsvData<Common.SpecialSuite>("SpecialFurniture", false, false);
            SpecialSuiteDictById = CsvController.LoadCsvData<Common.SpecialSuite>("SpecialFurniture", false, true);

            npcConfigDict = CsvController.LoadCsvData<Common.NpcConfig>("NpcConfig", false, false);
            smallFurnitureDict = CsvController.LoadCsvData<Common.SmallFurniture>("SmallFurniture", false, false);
            jobConfigDict = CsvController.LoadCsvData<Common.JobConfig>("job", false, false);
            EventCfgDic = CsvController.LoadCsvData<Common.EventCfg>("event", false, false);
            MainTskCfgs = CsvController.LoadCsvData<Common.MainTskCfg>("MainTask", false, false);
            NormalTskCfgs=CsvController.LoadCsvData<Common.NormalTskCfg>("NormalTask", false, false);
            GuideCfgs = CsvController.LoadCsvData<Common.GuideCfg>("Guide", false, false);

            // When the small furniture table is null both lookups are skipped and keep their
            // previous values, null on a first load.
            if (smallFurnitureDict != null)
            {
                SmallFurnitureDictByGuideId = new Dictionary<int, Common.SmallFurniture>();
                foreach (var t in smallFurnitureDict)
                {
                    // Dictionary.Add throws on a repeated key, so two rows with the same GuideId
                    // stop loading here.
                    SmallFurnitureDictByGuideId.Add(t.Value.GuideId, t.Value);
                }
                SmallFurnitureDictByBuffId = new Dictionary<int, List<Common.SmallFurniture>>();
                foreach (var t in smallFurnitureDict)
                {
                    // Groups rows: for example three rows with BuffId 7 give one key 7 holding a
                    // list of three.
                    if (!SmallFurnitureDictByBuffId.ContainsKey(t.Value.BuffId))
                    {
                        SmallFurnitureDictByBuffId[t.Value.BuffId] = new List<Common.SmallFurniture>();
                    }
                    SmallFurnitureDictByBuffId[t.Value.BuffId].Add(t.Value);
                }
            }
            // Rebuilt on each call; as above, a repeated Id makes Add throw.
            NormalSuiteDictById= new Dictionary<int, Common.NormalSuite>();
            foreach (var t in normalSuiteDict)
            {
                NormalSuiteDictById.Add(t.Value.Id, t.Value);
            }


            // Runs only after every table above has been loaded.
            MonoSingleton<Story.LoadingChapterConf>.Instance.LoadingCsv();
        }

        public Dictionary<int, Common.Profession> GetProfessionsDict()
        {
            return professionsDict;
        }

        public Dictionary<int, Common.GlobalConst> GetGlobalConstDict()
        {
            return globalConstDict;
        }


        public Dictionary<int, Common.SceneExp> GetSceneExpDict()
        {
            return sceneExpDict;
        }

        public Dictionary<int, Common.NpcConfig> GetNpcConfigDict()
        {
            return npcConfigDict;
        }

        //获取特殊家具表
        public Dictionary<int, Common.SpecialSuite> GetSpecialSuiteDict()
        {
            return specialSuiteDict;
        }
        //获取小家具表
        public Dictionary<int, Common.SmallFurniture> GetSmallFurnitureDict()
        {
            return smallFurnitureDict;
        }
        
        //获取普通家具表
        public Dictionary<int, Common.NormalSuite> GetNormalFurnitureDict()
        {
            return normalSuiteDict;
        }
        //获取职业表
        public Dictionary<int, Common.JobConfig> GetJobConfigDict()
        {
            return jobConfigDict;
        }

    }
}
