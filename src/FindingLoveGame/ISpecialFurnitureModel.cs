/*
 * Holds special furniture records in a settable string-keyed dictionary.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface ISpecialFurnitureModel : IModel
	{
        Dictionary<string, SingleSpecialFurniture> SpecialFurnitureDict { get; set; }
    }
}
