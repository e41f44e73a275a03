/*
 * Names the choosewaywin_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Choosewaywin_prefab
	{
		public const string BundleName = "choosewaywin_prefab";
		
		public const string CHOOSEWAYWIN = "choosewaywin";
	}
}
