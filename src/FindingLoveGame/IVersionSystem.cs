/*
 * Declares a single call that updates the version and returns it as a string.
 */
using QFramework;

namespace FindingLoveGame
{
	public interface IVersionSystem : ISystem
	{
        /// <summary>
        /// 更新版本号到最新checker生成时间，方便检查客户端资源是否需要更新
        /// </summary>
        /// <returns></returns>
        string UpdateVersion();
    }
}
