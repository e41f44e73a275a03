using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	/// <summary>
	/// Every call identifies a suite by the string key format described on NormalFurnitureDict.
	/// </summary>
	public interface INormalFurnitureSystem : ISystem
	{
        void UnlockSuite(string key);
        void BuySuite(string key);
        void UpdateSuite(string key, int suiteId);
        void AddSuiteLevel(string key, int level);
        Dictionary<string, SingleNormalFurniture> GetNorSuiteDict();
    }
}
