/*
 * Names the font bundle and its three font assets as constants.
 */
namespace QAssetBundle
{
	public class Font
	{
		public const string BundleName = "font";
		
		public const string CREANFONT = "creanfont";
		public const string 创艺简黑体 = "创艺简黑体";
		public const string 字魂151号_联盟综艺体 = "字魂151号-联盟综艺体";
	}
}
