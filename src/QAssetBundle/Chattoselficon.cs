/*
 * Names the chattoselficon bundle and its eleven assets, whose identifiers match their Chinese
 * values.
 */
namespace QAssetBundle
{
	public class Chattoselficon
	{
		public const string BundleName = "chattoselficon";
		
		/// <summary>
		/// Only difference between identifier and value: lowercase it in the value, IT in the
		/// identifier.
		/// </summary>
		public const string IT精英 = "it精英";
		public const string 工厂工人 = "工厂工人";
		public const string 当红巨星 = "当红巨星";
		public const string 直播艺人 = "直播艺人";
		public const string 网络红人 = "网络红人";
		public const string 职场文员 = "职场文员";
		public const string 自由职业 = "自由职业";
		public const string 街头艺人 = "街头艺人";
		public const string 街头跑腿 = "街头跑腿";
		public const string 酒吧驻场 = "酒吧驻场";
		public const string 霸道总裁 = "霸道总裁";
	}
}
