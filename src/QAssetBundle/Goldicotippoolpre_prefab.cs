/*
 * Names the goldicotippoolpre_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Goldicotippoolpre_prefab
	{
		public const string BundleName = "goldicotippoolpre_prefab";
		
		public const string GOLDICOTIPPOOLPRE = "goldicotippoolpre";
	}
}
