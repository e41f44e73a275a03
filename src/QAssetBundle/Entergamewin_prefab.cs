/*
 * Names the entergamewin_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Entergamewin_prefab
	{
		public const string BundleName = "entergamewin_prefab";
		
		public const string ENTERGAMEWIN = "entergamewin";
	}
}
