/*
 * Names the chapterwindowtemmarking_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Chapterwindowtemmarking_prefab
	{
		public const string BundleName = "chapterwindowtemmarking_prefab";
		
		public const string CHAPTERWINDOWTEMMARKING = "chapterwindowtemmarking";
	}
}
