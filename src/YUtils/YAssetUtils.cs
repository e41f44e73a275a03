/*
 * Keeps one static ResLoader, allocated once and shared by every caller.
 */
using QFramework;

namespace Utils
{
    public static class YAssetUtils
    {
        /// <summary>The lobby's long-lived loader.</summary>
        public static readonly ResLoader HallResLoader = ResLoader.Allocate();
    }
}
