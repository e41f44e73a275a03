/*
 * Utility contract that hands an image file path to a platform share action.
 */
using QFramework;

namespace FindingLoveGame
{
	public interface INativeShare : IUtility
	{
        void ShareImage(string imagePath);
    }
}
