/*
 * Names the chattoothercellview_prefab bundle and the single asset it holds.
 */
namespace QAssetBundle
{
	public class Chattoothercellview_prefab
	{
		public const string BundleName = "chattoothercellview_prefab";
		
		public const string CHATTOOTHERCELLVIEW = "chattoothercellview";
	}
}
