/*
 * Names the cameranormalstexture_shader bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Cameranormalstexture_shader
	{
		public const string BundleName = "cameranormalstexture_shader";
		
		public const string CAMERANORMALSTEXTURE = "cameranormalstexture";
	}
}
