/*
 * Declares bag operations keyed by int goods id; only ReduceGoods returns a bool that callers can
 * test.
 */
using QFramework;

namespace FindingLoveGame
{
	public interface IBagSystem : ISystem
	{
        void AddGoods(int id, int count);
        bool ReduceGoods(int id, int count);
        int GetGoodsCount(int id);
    }
}
