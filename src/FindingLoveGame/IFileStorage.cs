/*
 * Utility contract for saving, loading and deleting text content by file name.
 */
using QFramework;

namespace FindingLoveGame
{
	public interface IFileStorage : IUtility
	{
        void SaveString(string txtText, string fileName);
        string LoadString(string fileName);
        void DeleteFile(string fileName);
    }
}
