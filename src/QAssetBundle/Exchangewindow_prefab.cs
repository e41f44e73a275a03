/*
 * Names the exchangewindow_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Exchangewindow_prefab
	{
		public const string BundleName = "exchangewindow_prefab";
		
		public const string EXCHANGEWINDOW = "exchangewindow";
	}
}
