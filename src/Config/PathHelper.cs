using UnityEngine;

namespace Config
{
    public static class PathHelper
    {
        /// <summary>
        /// Resources shipped with the app.
        /// </summary>
        public static string AppResPath => Application.streamingAssetsPath;

        /// <summary>
        /// Hot-update resources: a folder of the app's data on a phone, the shipped ones elsewhere.
        /// </summary>
        public static string AppHotfixResPath =>
            Application.isMobilePlatform ? $"{Application.persistentDataPath}/{Application.productName}/" : AppResPath;
    }
}
