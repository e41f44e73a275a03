/*
 * Records owned small furniture as a get-only list of int ids, added one id at a time, alongside a
 * bindable count.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface ISmallFurnitureModel : IModel
	{
        List<int> SmallFurnitureList { get; }
        void AddSmallFurniture(int smallId);
        /// <summary>
        /// 小家具数量，跨架构观察
        /// </summary>
        BindableProperty<int> SmallFurnitureCount { get; set; }
    }
}
