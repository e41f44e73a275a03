/*
 * Names the blendmodes bundle and its six Spine skeleton blend-mode assets as string constants.
 */
namespace QAssetBundle
{
	public class Blendmodes
	{
		public const string BundleName = "blendmodes";
		
		public const string SPINE_SKELETON_PMA_ADDITIVE = "spine-skeleton-pma-additive";
		public const string SPINE_SKELETON_PMA_MULTIPLY = "spine-skeleton-pma-multiply";
		public const string SPINE_SKELETON_PMA_SCREEN = "spine-skeleton-pma-screen";
		/// <summary>
		/// The outline entries repeat the three modes above, each with an -outline suffix.
		/// </summary>
		public const string SPINE_SKELETON_PMA_ADDITIVE_OUTLINE = "spine-skeleton-pma-additive-outline";
		public const string SPINE_SKELETON_PMA_MULTIPLY_OUTLINE = "spine-skeleton-pma-multiply-outline";
		public const string SPINE_SKELETON_PMA_SCREEN_OUTLINE = "spine-skeleton-pma-screen-outline";
	}
}
