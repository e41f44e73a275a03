// Stand-in for Unity's prefabs and Resources: a prefab is a plain view file in res/views (see Views.Parse),
// a table or text is a file in res/, art is a blank placeholder made on request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Unlike Unity, only the last part of the path picks a prefab or art asset. A missing art
        /// asset gives a blank placeholder instead of null.
        /// </summary>
        public static Object Load(string path, Type type) => Views.LoadAsset(path, type);
        /// <summary>
        /// This is always empty here, while Unity returns every asset of that type under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The asset is loaded and finished before this returns. Unity loads in the background
            // and completes in a later frame.
            var r = new ResourceRequest { asset = Load<T>(path) };
            r.Finish();
            return r;
        }
        public static void UnloadUnusedAssets() { }
        public static void UnloadAsset(Object o) { }
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    /// <summary>
    /// The view files. One node a line, two spaces of indent a level:
    ///   Name +Type +Type        a node with its components ("-Name" for an inactive node)
    ///   .field = value          a field of the node's components (the last one that has it)
    /// Values: numbers, true/false, enum names, text (\n for a line break), "x y [z [w]]" for vectors and colours,
    /// [a, b] for lists, &amp;path:Method for a button's or toggle's wired call, &amp;path for a node of the same tree (&amp;. its top, &amp;/Root/path another top),
    /// @View for another view's prefab, #name for a placeholder asset.
    /// </summary>
    public static class Views
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, string> files;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>Files under res/ by lower-case relative path and by bare name, both without extension.</summary>
        static Dictionary<string, string> Files
        {
            get
            {
                if (files != null) return files;
                files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                if (!Directory.Exists(Host.ResPath)) return files;
                foreach (var f in Directory.GetFiles(Host.ResPath, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    var rel = Path.GetRelativePath(Host.ResPath, f).Replace('\\', '/');
                    var noExt = rel.Contains('.') ? rel.Substring(0, rel.LastIndexOf('.')) : rel;
                    files[rel] = f;
                    files.TryAdd(noExt, f);
                    files.TryAdd(Path.GetFileNameWithoutExtension(f), f);
                }
                return files;
            }
        }

        /// <summary>The path of a shipped file by name or res/-relative path (any case, extension optional); null when missing.</summary>
        public static string FindFile(string name)
        {
            name = name.Replace('\\', '/').TrimStart('/');
            if (Files.TryGetValue(name, out var f)) return f;
            return Files.TryGetValue(Path.GetFileName(name), out f) ? f : null;
        }

        public static Object LoadAsset(string path, Type type)
        {
            var name = Path.GetFileName(path.Replace('\\', '/'));
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object) && FindView(name) != null)
            {
                var prefab = Prefab(name);
                if (prefab == null || type == typeof(GameObject) || type == typeof(Object)) return prefab;
                return prefab.GetComponent(type);
            }
            if (type == typeof(TextAsset))
            {
                var file = FindFile(path);
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            return Placeholder(name, type);
        }

        static string FindView(string name)
        {
            var f = FindFile("views/" + name);
            return f != null && Path.GetRelativePath(Host.ResPath, f).Replace('\\', '/').StartsWith("views/", StringComparison.OrdinalIgnoreCase) ? f : null;
        }

        /// <summary>A prefab asset: built once from its view file, never live itself; null when there is no such view.</summary>
        public static GameObject Prefab(string name)
        {
            if (prefabs.TryGetValue(name, out var p)) return p;
            var file = FindView(name);
            if (file == null) return null;
            prefabs[name] = null;
            var roots = Parse(File.ReadAllText(file), file);
            return prefabs[name] = roots.FirstOrDefault();
        }

        /// <summary>A blank asset of an art type (sprite, texture, clip, material ...), one per name and type.</summary>
        public static Object Placeholder(string name, Type type)
        {
            if (type == typeof(Object)) type = typeof(Sprite);
            var key = type.Name + ":" + name;
            if (assets.TryGetValue(key, out var a)) return a;
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            a = (Object)Activator.CreateInstance(type);
            a.name = name;
            return assets[key] = a;
        }

        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
            {
                try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
            }).Where(x => typeof(Component).IsAssignableFrom(x));
            t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name);
            return types[name] = t;
        }

        class Node { public GameObject go; public int depth; }

        /// <summary>Builds the trees of a view file; the objects are not live.</summary>
        public static List<GameObject> Parse(string text, string source)
        {
            var roots = new List<GameObject>();
            var stack = new List<Node>();
            var fields = new List<(GameObject go, string field, string value, int line)>();
            var lines = text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                var raw = lines[i];
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                if (line.StartsWith("."))
                {
                    int eq = line.IndexOf('=');
                    if (stack.Count == 0 || eq < 0) throw new FormatException($"{source}:{i + 1}: field outside a node");
                    fields.Add((stack[stack.Count - 1].go, line.Substring(1, eq - 1).Trim(), line.Substring(eq + 1).Trim(), i + 1));
                    continue;
                }
                var parts = (" " + line).Split(" +");
                var name = parts[0].Trim();
                bool active = !name.StartsWith("-");
                if (!active) name = name.Substring(1);
                var go = new GameObject(name, false, true) { activeSelfValue = active };
                foreach (var typeName in parts.Skip(1))
                {
                    var type = FindType(typeName.Trim());
                    if (type == null) { Debug.LogWarning($"{source}:{i + 1}: the referenced script {typeName} is missing"); continue; }
                    Host.NewComponent(go, type);
                }
                while (stack.Count > 0 && stack[stack.Count - 1].depth >= depth) stack.RemoveAt(stack.Count - 1);
                if (stack.Count == 0) roots.Add(go);
                else
                {
                    var parent = stack[stack.Count - 1].go.transform;
                    go.transform.parentValue = parent;
                    parent.children.Add(go.transform);
                }
                stack.Add(new Node { go = go, depth = depth });
            }
            foreach (var (go, field, value, line) in fields)
                Assign(go, field, value, roots, $"{source}:{line}");
            return roots;
        }

        static void Assign(GameObject go, string field, string value, List<GameObject> roots, string where)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var c in go.components.AsEnumerable().Reverse())
                for (var t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                {
                    var f = t.GetField(field, all | BindingFlags.DeclaredOnly);
                    var p = f == null ? t.GetProperty(field, all | BindingFlags.DeclaredOnly) : null;
                    if (f == null && (p == null || !p.CanWrite)) continue;
                    var type = f?.FieldType ?? p.PropertyType;
                    object v;
                    try { v = Convert(value, type, go, roots); }
                    catch (Exception e) { throw new FormatException($"{where}: .{field} = {value}: {e.Message}"); }
                    if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
                    return;
                }
            Debug.LogWarning($"{where}: no component of {go.name} has a field {field}");
        }

        static object Convert(string value, Type type, GameObject self, List<GameObject> roots)
        {
            var inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) return value.Replace("\\n", "\n");
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var inner = value.Trim().TrimStart('[').TrimEnd(']');
                var items = inner.Trim().Length == 0 ? new string[0] : inner.Split(',').Select(s => s.Trim()).ToArray();
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                foreach (var item in items) list.Add(Convert(item, elem, self, roots));
                if (!type.IsArray) return list;
                var arr = Array.CreateInstance(elem, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(bool)) return bool.Parse(value);
            var nums = value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            float N(int i) => i < nums.Length ? float.Parse(nums[i], inv) : 0;
            if (type == typeof(Vector2)) return new Vector2(N(0), N(1));
            if (type == typeof(Vector3)) return new Vector3(N(0), N(1), N(2));
            if (type == typeof(Color)) return new Color(N(0), N(1), N(2), nums.Length > 3 ? N(3) : 1);
            if (type == typeof(RectOffset)) return new RectOffset((int)N(0), (int)N(1), (int)N(2), (int)N(3));
            if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(value, type, inv);
            if (type.GetMethod("op_Implicit", new[] { typeof(int) }) is MethodInfo fromInt) return fromInt.Invoke(null, new object[] { int.Parse(value, inv) });
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
            {
                var ev = (Events.UnityEventBase)Activator.CreateInstance(type);
                foreach (var call in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    var at = call.LastIndexOf(':');
                    ev.AddPersistent((GameObject)Convert(call.Substring(0, at).Trim(), typeof(GameObject), self, roots), call.Substring(at + 1).Trim());
                }
                return ev;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (value == "null") return null;
                if (value.StartsWith("#")) return Placeholder(value.Substring(1), type);
                GameObject target;
                if (value.StartsWith("@")) target = Prefab(value.Substring(1)) ?? throw new FormatException("no view " + value);
                else if (value.StartsWith("&/"))
                {
                    var parts = value.Substring(2).Split('/', 2);
                    var root = roots.FirstOrDefault(r => r.name == parts[0]) ?? throw new FormatException("no top node " + parts[0]);
                    target = (parts.Length == 1 ? root.transform : root.transform.Find(parts[1]))?.gameObject;
                }
                else if (value.StartsWith("&"))
                {
                    var root = self.transform.root;
                    var path = value.Substring(1);
                    target = (path == "." ? root : root.Find(path))?.gameObject;
                }
                else throw new FormatException("a reference starts with &, @ or #");
                if (target == null) throw new FormatException("no node " + value);
                if (type == typeof(GameObject)) return target;
                return target.GetComponent(type) ?? throw new FormatException($"{value} has no {type.Name}");
            }
            throw new FormatException("can't read a " + type.Name);
        }
    }
}
