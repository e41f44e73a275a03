/*
 * Names the failwindow_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Failwindow_prefab
	{
		public const string BundleName = "failwindow_prefab";
		
		public const string FAILWINDOW = "failwindow";
	}
}
