/*
 * Names the atlasasset icon_png bundle and its single asset, both strings containing a space.
 */
namespace QAssetBundle
{
	public class Atlasasset_icon_png
	{
		public const string BundleName = "atlasasset icon_png";
		
		public const string ATLASASSET_ICON = "atlasasset icon";
	}
}
