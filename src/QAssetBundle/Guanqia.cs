/*
 * Names the guanqia bundle and its eight assets as constants.
 */
namespace QAssetBundle
{
	public class Guanqia
	{
		public const string BundleName = "guanqia";
		
		/// <summary>
		/// Three series: gift 1 to 2, tu 1 to 3 and zi 1 to 3.
		/// </summary>
		public const string GUANQIA_GIFT1 = "guanqia_gift1";
		public const string GUANQIA_GIFT2 = "guanqia_gift2";
		public const string GUANQIA_TU1 = "guanqia_tu1";
		public const string GUANQIA_TU2 = "guanqia_tu2";
		public const string GUANQIA_TU3 = "guanqia_tu3";
		public const string GUANQIA_ZI1 = "guanqia_zi1";
		public const string GUANQIA_ZI2 = "guanqia_zi2";
		public const string GUANQIA_ZI3 = "guanqia_zi3";
	}
}
