/*
 * Names the chattoselfcellview_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Chattoselfcellview_prefab
	{
		public const string BundleName = "chattoselfcellview_prefab";
		
		public const string CHATTOSELFCELLVIEW = "chattoselfcellview";
	}
}
