/*
 * Names the cube_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Cube_prefab
	{
		public const string BundleName = "cube_prefab";
		
		public const string CUBE = "cube";
	}
}
