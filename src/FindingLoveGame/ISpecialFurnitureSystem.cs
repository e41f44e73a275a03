/*
 * Declares operations on special furniture by string key: read one record, assign a suite id,
 * unlock it, or get the whole dictionary.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface ISpecialFurnitureSystem : ISystem
	{
        SingleSpecialFurniture GetSingleSpecialFurnitureData(string key);
        void UpdateFurniture(string key, int suiteId);
        void Unlock(string key);
        Dictionary<string, SingleSpecialFurniture> GetSpeSuiteDict();
    }
}
