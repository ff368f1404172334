// Stand-in for the game engine (UnityEngine): Resources. A GameObject prefab is read from
// Resources/<path>.json beside the program: name, tag, position, scale, components by type name
// with their field values, and children. It is kept as a template outside the scene; Instantiate
// puts copies into the scene. Art (textures, fonts, sounds) is a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance != typeof(GameObject))
            {
                // Any type other than GameObject gets a new empty instance named after the last
                // part of the path, whatever the path, so art never comes back null here, unlike
                // Unity, which returns null when no asset sits at the path.
                Object art = (Object)Activator.CreateInstance(systemTypeInstance);
                art.name = Path.GetFileName(path);
                return art;
            }
            if (!cache.TryGetValue(path, out GameObject prefab))
            {
                string file = Path.Combine(Folder, path + ".json");
                if (!File.Exists(file)) return null;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    prefab = Read(doc.RootElement);
                cache[path] = prefab;
            }
            return prefab;
        }

        /// <summary>The prefabs of a folder; the folder holds no art, so other kinds come back empty.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Folder, path);
            if (typeof(T) != typeof(GameObject) || !Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json")
                .Select(f => (T)Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(GameObject)))
                .ToArray();
        }

        static GameObject Read(JsonElement e)
        {
            GameObject go = new GameObject(Text(e, "name") ?? "GameObject", true);
            go.tag = Text(e, "tag") ?? go.tag;
            if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3)Value(p, typeof(Vector3));
            if (e.TryGetProperty("scale", out JsonElement s)) go.transform.localScale = (Vector3)Value(s, typeof(Vector3));
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    Component component = go.AddComponent(ComponentType(c.GetProperty("type").GetString()));
                    foreach (JsonProperty field in c.EnumerateObject().Where(f => f.Name != "type"))
                        Set(component, field.Name, field.Value);
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                    Read(child).transform.SetParentKeepLocal(go.transform);
            return go;
        }

        static string Text(JsonElement e, string key)
        {
            return e.TryGetProperty(key, out JsonElement v) ? v.GetString() : null;
        }

        static Type ComponentType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        static void Set(Component target, string name, JsonElement value)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = target.GetType().GetField(name, all);
            if (f != null) f.SetValue(target, Value(value, f.FieldType));
            else
            {
                PropertyInfo pi = target.GetType().GetProperty(name, all);
                pi.SetValue(target, Value(value, pi.PropertyType));
            }
        }

        static object Value(JsonElement v, Type type)
        {
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                float[] n = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                Vector3 vec = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                return type == typeof(Vector2) ? (object)(Vector2)vec : vec;
            }
            if (type.IsArray)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Value(items[i], type.GetElementType()), i);
                return a;
            }
            if (type.IsEnum) return Enum.Parse(type, v.GetString());
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            return Convert.ChangeType(v.GetDouble(), type);
        }
    }
}
