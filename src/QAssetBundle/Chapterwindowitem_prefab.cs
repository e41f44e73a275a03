/*
 * Names the chapterwindowitem_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Chapterwindowitem_prefab
	{
		public const string BundleName = "chapterwindowitem_prefab";
		
		public const string CHAPTERWINDOWITEM = "chapterwindowitem";
	}
}
