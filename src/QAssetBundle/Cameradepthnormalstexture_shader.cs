/*
 * Names the cameradepthnormalstexture_shader bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Cameradepthnormalstexture_shader
	{
		public const string BundleName = "cameradepthnormalstexture_shader";
		
		public const string CAMERADEPTHNORMALSTEXTURE = "cameradepthnormalstexture";
	}
}
