/*
 * Names the cameradepthtexture_shader bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Cameradepthtexture_shader
	{
		public const string BundleName = "cameradepthtexture_shader";
		
		public const string CAMERADEPTHTEXTURE = "cameradepthtexture";
	}
}
