using QFramework;

namespace FindingLoveGame
{
	/// <summary>
	/// Generic key and value storage. Load returns defaultValue as the fallback.
	/// </summary>
	public interface IStorage : IUtility
	{
        void Save<T>(string key, T value);
        T Load<T>(string key, T defaultValue);
        void SaveUnixTime();
    }
}
