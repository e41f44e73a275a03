/*
 * Names the code_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Code_prefab
	{
		public const string BundleName = "code_prefab";
		
		public const string CODE = "code";
	}
}
