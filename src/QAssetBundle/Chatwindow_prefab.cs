/*
 * Names the chatwindow_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Chatwindow_prefab
	{
		public const string BundleName = "chatwindow_prefab";
		
		public const string CHATWINDOW = "chatwindow";
	}
}
