/*
 * Exposes global constant config entries in a settable int-keyed dictionary.
 */
using Common;
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface IReadOnlyGlobalConfigModel : IModel
	{
        Dictionary<int, GlobalConst> GlobalConstDict { get; set; }
    }
}
