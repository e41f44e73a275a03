/*
 * Exposes small amphitheater config records through a get-only int-keyed dictionary.
 */
using System.Collections.Generic;
using Common;
using QFramework;

namespace FindingLoveGame
{
	public interface IReadOnlyTheatreConfigModel : IModel
	{
        Dictionary<int, SmallAmphitheaterConfig> SmallAmphitheaterDictById { get; }
    }
}
