// Stand-in for QFramework's ResKit (ResLoader) and its small extensions (Log, CreateSprite, DestroySelf, ToInt):
// assets come from res/ through UnityEngine.Views (tables and views are files there, art is a placeholder).
using UnityEngine;

namespace QFramework
{
    public class ResLoader
    {
        public static ResLoader Allocate() => new ResLoader();

        /// <summary>An asset by name (any case): a view for a GameObject, a file of res/ for a TextAsset, else a placeholder.</summary>
        public T LoadSync<T>(string assetName) where T : Object => Views.LoadAsset(assetName, typeof(T)) as T;

        /// <summary>The bundle only groups assets; names are unique across res/.</summary>
        public T LoadSync<T>(string bundleName, string assetName) where T : Object => LoadSync<T>(assetName);

        public void Recycle2Cache() { }
    }

    public static class TextureExtensions
    {
        public static Sprite CreateSprite(this Texture2D self) =>
            Sprite.Create(self, new Rect(0, 0, self.width, self.height), Vector2.one * 0.5f);
    }

    public static class ObjectExtension
    {
        public static void DestroySelf(this GameObject self) => Object.Destroy(self);
    }

    public static class StringExtension
    {
        /// <summary>The number in the text, or the default when there is none (null too).</summary>
        public static int ToInt(this string selfStr, int defaultValue = 0) =>
            int.TryParse(selfStr, out var v) ? v : defaultValue;
    }

    public static class Log
    {
        public static void I(object msg, params object[] args) =>
            Debug.Log(args == null || args.Length == 0 ? msg : string.Format(msg?.ToString() ?? "", args));
    }
}
