/*
 * Names the cgincludes bundle and the include assets it holds, each as a string constant matching
 * the asset's name.
 */
namespace QAssetBundle
{
	public class Cgincludes
	{
		public const string BundleName = "cgincludes";
		
		/// <summary>
		/// The first six names carry the spine- prefix.
		/// </summary>
		public const string SPINE_COMMON = "spine-common";
		public const string SPINE_DEPTHONLYPASS = "spine-depthonlypass";
		public const string SPINE_OUTLINE_COMMON = "spine-outline-common";
		public const string SPINE_SKELETON_LIT_COMMON_SHADOW = "spine-skeleton-lit-common-shadow";
		public const string SPINE_SKELETON_LIT_COMMON = "spine-skeleton-lit-common";
		public const string SPINE_SKELETON_TINT_COMMON = "spine-skeleton-tint-common";
		
		/// <summary>
		/// The remaining eight have no spine- prefix; six of them start with sprite.
		/// </summary>
		public const string SHADERMATHS = "shadermaths";
		public const string SHADERSHARED = "shadershared";
		public const string SPRITELIGHTING = "spritelighting";
		public const string SPRITEPIXELLIGHTING = "spritepixellighting";
		public const string SPRITESHADOWS = "spriteshadows";
		public const string SPRITESPECULAR = "spritespecular";
		public const string SPRITEUNLIT = "spriteunlit";
		public const string SPRITEVERTEXLIGHTING = "spritevertexlighting";
	}
}
