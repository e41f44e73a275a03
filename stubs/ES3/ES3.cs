// Stand-in for EasySave3 (ES3): keys and values in a JSON file under Application.persistentDataPath
// (default SaveData.es3), with the in-memory cache location (CacheFile / StoreCachedFile).
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public class ES3Settings
{
    public ES3.Location location = ES3.Location.File;
    public string path = "SaveData.es3";

    public ES3Settings() { }
    public ES3Settings(ES3.Location location) { this.location = location; }

    internal string FullPath => Path.Combine(Application.persistentDataPath, path);
}

public static class ES3
{
    public enum Location { File, Cache }

    static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        WriteIndented = true,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    /// <summary>Cached files by full path.</summary>
    static readonly Dictionary<string, JsonObject> cache = new Dictionary<string, JsonObject>();

    static string FullPath(string path) => new ES3Settings { path = path }.FullPath;

    static JsonObject Read(string fullPath) =>
        File.Exists(fullPath) ? (JsonObject)JsonNode.Parse(File.ReadAllText(fullPath)) : new JsonObject();

    static void Write(string fullPath, JsonObject file)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
        File.WriteAllText(fullPath, file.ToJsonString(options));
    }

    static JsonObject Cached(ES3Settings settings)
    {
        if (!cache.TryGetValue(settings.FullPath, out var file)) cache[settings.FullPath] = file = new JsonObject();
        return file;
    }

    public static void Save<T>(string key, T value) => Save(key, value, new ES3Settings());

    /// <summary>A File location writes through to disk; a Cache location changes only the cached copy.</summary>
    public static void Save<T>(string key, T value, ES3Settings settings)
    {
        var file = settings.location == Location.Cache ? Cached(settings) : Read(settings.FullPath);
        // The stub stores the bare serialized value under each key, whereas EasySave3 wraps each
        // value with a __type entry, so the raw text that LoadRawString or SaveRaw handles has a
        // different shape.
        file[key] = JsonSerializer.SerializeToNode(value, options);
        if (settings.location == Location.File) Write(settings.FullPath, file);
    }

    public static T Load<T>(string key, T defaultValue, ES3Settings settings)
    {
        var file = settings.location == Location.Cache ? Cached(settings) : Read(settings.FullPath);
        return file.TryGetPropertyValue(key, out var node) ? node.Deserialize<T>(options) : defaultValue;
    }

    public static bool FileExists(string path) => File.Exists(FullPath(path));

    /// <summary>Loads the file from disk into the cache (an empty cache when there is no file).</summary>
    public static void CacheFile(string path) => cache[FullPath(path)] = Read(FullPath(path));

    /// <summary>Writes the cached default file to disk.</summary>
    public static void StoreCachedFile()
    {
        var settings = new ES3Settings();
        if (!cache.TryGetValue(settings.FullPath, out var file))
            throw new FileNotFoundException($"The file '{settings.path}' could not be stored because it could not be found in the cache.");
        Write(settings.FullPath, file);
    }

    public static string LoadRawString() => LoadRawString(new ES3Settings().path);

    public static string LoadRawString(string path)
    {
        if (!FileExists(path)) throw new FileNotFoundException($"File \"{path}\" could not be found.");
        return File.ReadAllText(FullPath(path));
    }

    public static void SaveRaw(string str)
    {
        var fullPath = new ES3Settings().FullPath;
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
        File.WriteAllText(fullPath, str);
    }
}
