/*
 * Exposes small furniture config records through a get-only int-keyed dictionary.
 */
using System.Collections.Generic;
using Common;
using QFramework;

namespace FindingLoveGame
{
	public interface IReadOnlySmallFurnitureModel : IModel
	{
        Dictionary<int, SmallFurniture> SmallFurnitureDictById { get; }
    }
}
