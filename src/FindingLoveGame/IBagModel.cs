/*
 * Exposes the player's bag as a get-only dictionary of goods records keyed by string.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	internal interface IBagModel : IModel
	{
        Dictionary<string, BagGoodsInfo> BagDict { get; }
    }
}
