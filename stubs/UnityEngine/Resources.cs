// Stand-in for the Unity engine: Resources over the JSON data assets in <app dir>/Resources, and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public class AsyncOperation { }

    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// An asset is `Resources/<path>.json`: an object whose keys are serialized field names, "$type" optionally
    /// naming the concrete class. A field of an Object type holds another asset's path. Loaded assets are cached
    /// by path, so a path always gives the same instance. Art and GameObject paths without an asset give blank
    /// placeholders named after the last path segment.
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static Dictionary<string, List<string>> index;           // lower-case path without extension -> files
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static Dictionary<string, List<Type>> typesByName;

        static Dictionary<string, List<string>> Index
        {
            get
            {
                if (index != null) return index;
                index = new Dictionary<string, List<string>>();
                if (Directory.Exists(root))
                    foreach (var f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                        string key = Key(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length));
                        if (!index.TryGetValue(key, out var l)) index[key] = l = new List<string>();
                        if (f.EndsWith(".json")) l.Insert(0, f); else l.Add(f);
                    }
                return index;
            }
        }

        static string Key(string path) => path.Replace('\\', '/').Trim('/').ToLowerInvariant();

        static bool IsArt(Type t) => typeof(Sprite).IsAssignableFrom(t) || typeof(Texture2D).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t)
            || typeof(Material).IsAssignableFrom(t) || typeof(Font).IsAssignableFrom(t) || typeof(Mesh).IsAssignableFrom(t);

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = Key(path);
            Index.TryGetValue(key, out var files);
            // A TextAsset path returns the first file under that name, with a .json file ahead of
            // any other extension.
            if (type == typeof(TextAsset)) return files == null ? null : LoadText(key, files[0]);
            if (files != null && files[0].EndsWith(".json"))
            {
                var asset = LoadAsset(key, files[0], type);
                if (asset != null && type.IsInstanceOfType(asset)) return asset;
            }
            // When nothing is at the path, Unity's Resources.Load gives null. Here a GameObject or
            // art type gets a blank placeholder instead, cached once per path and type.
            if (type == typeof(GameObject) || IsArt(type))
            {
                string pkey = key + "|" + type.FullName;
                if (!cache.TryGetValue(pkey, out var ph))
                {
                    string last = path.Replace('\\', '/').TrimEnd('/');
                    last = last.Substring(last.LastIndexOf('/') + 1);
                    cache[pkey] = ph = type == typeof(GameObject) ? Engine.Prefab(last) : (Object)Activator.CreateInstance(type, true);
                    ph.name = last;
                }
                return ph;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        /// Every asset of that type or a subclass under the folder (subfolders too), in file-name order.
        public static Object[] LoadAll(string path, Type type)
        {
            // GameObject and art types always give an empty array in this stub, while Unity
            // returns every such asset found under the folder.
            if (type == typeof(GameObject) || IsArt(type)) return new Object[0];
            string prefix = Key(path);
            prefix = prefix.Length == 0 ? "" : prefix + "/";
            var list = new List<Object>();
            foreach (var kv in Index.Where(kv => kv.Key.StartsWith(prefix, StringComparison.Ordinal))
                         .OrderBy(kv => Path.GetFileName(kv.Key), StringComparer.Ordinal).ThenBy(kv => kv.Key, StringComparer.Ordinal))
            {
                Object o = kv.Value[0].EndsWith(".json") ? LoadAsset(kv.Key, kv.Value[0], type) : null;
                if (o != null && type.IsInstanceOfType(o)) list.Add(o);
            }
            return list.ToArray();
        }

        /// Assets stay loaded: a later Load must give the same instances.
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        static TextAsset LoadText(string key, string file)
        {
            if (!cache.TryGetValue("text|" + key, out var o))
                cache["text|" + key] = o = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            return (TextAsset)o;
        }

        static Object LoadAsset(string key, string file, Type requested)
        {
            if (cache.TryGetValue(key, out var done)) return done;
            using var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            var json = doc.RootElement;
            Type type = requested;
            if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty("$type", out var tn))
                type = FindType(tn.GetString(), requested);
            if (type == null || type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                Debug.LogWarning($"Resources: {file}: no concrete asset type (requested {requested.Name})");
                return null;
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileNameWithoutExtension(file);
            cache[key] = asset;   // before filling, so assets that refer to each other resolve
            Fill(asset, json, 0, file);
            return asset;
        }

        /// By simple class name in every loaded assembly; with several, the one that fits the requested type.
        static Type FindType(string name, Type requested)
        {
            if (typesByName == null)
            {
                typesByName = new Dictionary<string, List<Type>>();
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] ts;
                    try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in ts)
                    {
                        if (!typesByName.TryGetValue(t.Name, out var l)) typesByName[t.Name] = l = new List<Type>();
                        l.Add(t);
                    }
                }
            }
            if (!typesByName.TryGetValue(name ?? "", out var found))
            {
                typesByName = null;   // an assembly loaded later may hold it; look again next time
                Debug.LogWarning("Resources: unknown $type " + name);
                return null;
            }
            return found.FirstOrDefault(requested.IsAssignableFrom) ?? found[0];
        }

        /// Public fields and [SerializeField] ones, base classes' private ones too, above the engine's own classes.
        static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine") break;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !list.Exists(x => x.Name == f.Name))
                        list.Add(f);
            }
            return fieldCache[type] = list.ToArray();
        }

        /// Sets the fields that the JSON names; a serialized field left null gets Unity's default
        /// (empty string, empty list or array, a new [Serializable] object), art a blank placeholder.
        static void Fill(object target, JsonElement? json, int depth, string file)
        {
            foreach (var f in SerializedFields(target.GetType()))
            {
                try
                {
                    if (json is JsonElement j && j.ValueKind == JsonValueKind.Object && j.TryGetProperty(f.Name, out var v))
                        f.SetValue(target, Convert(v, f.FieldType, depth, file));
                    if (f.GetValue(target) == null)
                        f.SetValue(target, Default(f.FieldType, f.Name, depth, file));
                }
                catch (Exception e)
                {
                    Debug.LogError($"Resources: {file}: field {f.Name}: {(e is TargetInvocationException ? e.InnerException : e).Message}");
                }
            }
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsPlainSerializable(Type t) => t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0
            && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

        static object Default(Type t, string field, int depth, string file)
        {
            if (t == typeof(string)) return "";
            // Art is left out of the data: a blank placeholder named after the field.
            if (IsArt(t) && !t.IsAbstract) { var art = (Object)Activator.CreateInstance(t, true); art.name = field; return art; }
            if (t.IsArray && t.GetArrayRank() == 1) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            if (depth < 7 && IsPlainSerializable(t)) { var o = New(t); Fill(o, null, depth + 1, file); return o; }
            return null;
        }

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // What the anti-cheat types convert from, in order of preference.
        static readonly Type[] integral = { typeof(int), typeof(double), typeof(float) };
        static readonly Type[] fractional = { typeof(double), typeof(float), typeof(int) };

        static object Convert(JsonElement v, Type t, int depth, string file)
        {
            var kind = v.ValueKind;
            if (kind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (typeof(Object).IsAssignableFrom(t))
            {
                string path = v.GetString();
                if (string.IsNullOrEmpty(path)) return null;
                var o = Load(path, t);
                if (o == null) Debug.LogWarning($"Resources: {file}: no {t.Name} at {path}");
                return o;
            }
            if (t == typeof(string)) return kind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t.IsEnum) return kind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(bool)) return kind == JsonValueKind.String ? bool.Parse(v.GetString()) : kind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (kind == JsonValueKind.String) return System.Convert.ChangeType(v.GetString(), t, System.Globalization.CultureInfo.InvariantCulture);
                if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) return System.Convert.ChangeType(v.GetDouble(), t);
                return v.TryGetInt64(out long l) ? System.Convert.ChangeType(l, t) : System.Convert.ChangeType(Math.Round(v.GetDouble()), t);
            }
            if (kind == JsonValueKind.Array)
            {
                Type et = t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
                if (et != null)
                {
                    var items = v.EnumerateArray().Select(e => Convert(e, et, depth + 1, file)).ToList();
                    if (t.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var i in items) list.Add(i);
                    return list;
                }
            }
            if (kind != JsonValueKind.Object)
            {
                // The anti-cheat types and the like: an implicit conversion from the JSON value.
                var from = kind == JsonValueKind.String ? new[] { typeof(string) }
                    : kind == JsonValueKind.Number ? (v.TryGetInt64(out _) ? integral : fractional)
                    : new[] { typeof(bool) };
                var ops = t.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name == "op_Implicit" && m.ReturnType == t).ToList();
                foreach (var p in from)
                {
                    var op = ops.FirstOrDefault(m => m.GetParameters()[0].ParameterType == p);
                    if (op != null) return op.Invoke(null, new[] { Convert(v, p, depth, file) });
                }
                throw new FormatException($"cannot make a {t.Name} from {kind}");
            }
            // An anti-cheat holder of a struct, with no serialized fields of its own (ObscuredVector2 from
            // {"x":..,"y":..}): build the struct, then convert.
            var via = SerializedFields(t).Length > 0 ? null : t.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == t && m.GetParameters()[0].ParameterType.IsValueType);
            if (via != null) return via.Invoke(null, new[] { Convert(v, via.GetParameters()[0].ParameterType, depth, file) });
            var obj = New(t);
            Fill(obj, v, depth + 1, file);
            return obj;
        }
    }
}
