/*
 * Names the chapterwindow_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Chapterwindow_prefab
	{
		public const string BundleName = "chapterwindow_prefab";
		
		public const string CHAPTERWINDOW = "chapterwindow";
	}
}
