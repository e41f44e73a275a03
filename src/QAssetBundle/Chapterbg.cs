/*
 * Names the chapterbg bundle and its seven assets as string constants.
 */
namespace QAssetBundle
{
	public class Chapterbg
	{
		public const string BundleName = "chapterbg";
		
		/// <summary>
		/// Numbering starts at 0, so chapter_bg6 is the seventh asset.
		/// </summary>
		public const string CHAPTER_BG0 = "chapter_bg0";
		public const string CHAPTER_BG1 = "chapter_bg1";
		public const string CHAPTER_BG2 = "chapter_bg2";
		public const string CHAPTER_BG3 = "chapter_bg3";
		public const string CHAPTER_BG4 = "chapter_bg4";
		public const string CHAPTER_BG5 = "chapter_bg5";
		public const string CHAPTER_BG6 = "chapter_bg6";
	}
}
