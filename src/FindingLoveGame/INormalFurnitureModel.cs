/*
 * Keeps normal furniture records in a settable string-keyed dictionary, plus WhoLevel as an
 * observable string that listeners can register on.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface INormalFurnitureModel : IModel
	{
        /// <summary>
        /// key命名为typeKey，type指的是1，2，3， key指的是1——1，1——2，1——3
        /// </summary>
        Dictionary<string, SingleNormalFurniture> NormalFurnitureDict { get; set; }
        BindableProperty<string> WhoLevel { get; set; }
    }
}
