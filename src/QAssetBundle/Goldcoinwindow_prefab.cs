/*
 * Names the goldcoinwindow_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Goldcoinwindow_prefab
	{
		public const string BundleName = "goldcoinwindow_prefab";
		
		public const string GOLDCOINWINDOW = "goldcoinwindow";
	}
}
