using QFramework;

namespace FindingLoveGame
{
	/// <summary>
	/// Update is declared on the contract, so the owner has to call it.
	/// </summary>
	public interface ISmallAmphitheaterSystem : ISystem
	{
        void Update();
        /// <summary>
        /// 设置触发时间
        /// </summary>
        /// <param name="time"></param>
        void SetTriggerTime(int time);
        /// <summary>
        /// 强制触发某个事件
        /// </summary>
        /// <param name="id"></param>
        void SetForceThing(int id);
    }
}
