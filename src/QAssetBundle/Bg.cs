/*
 * Names the bg bundle and its two assets as string constants.
 */
namespace QAssetBundle
{
	public class Bg
	{
		public const string BundleName = "bg";
		
		public const string BG_DI1 = "bg_di1";
		public const string BG_DI2 = "bg_di2";
	}
}
