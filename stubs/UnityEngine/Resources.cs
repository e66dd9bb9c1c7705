// Stand-in for UnityEngine's Resources.Load. A path gives, in this order: the prefab the host
// registered there (or its component of the asked type); a text file under
// EngineHost.ResourcesPath with that path and any extension (.xml, .json, .txt, .bytes first), as a
// TextAsset; for art types (Sprite, Texture, Texture2D, Material, AudioClip) a blank placeholder
// named after the file. An untyped load with no prefab or text gives a Texture2D placeholder, as
// an image's main asset would be (a warning names the path the first time). Anything else is
// null with a warning. The same path and type give the same object each time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static readonly string[] textExtensions = { ".xml", ".json", ".txt", ".bytes" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = NormalizePath(path);
            if (Engine.prefabs.TryGetValue(key, out GameObject prefab) && prefab != null)
            {
                if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
                {
                    return prefab;
                }
                if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    Component component = prefab.GetComponent(systemTypeInstance);
                    if (component != null)
                    {
                        return component;
                    }
                }
            }
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
            {
                TextAsset text = LoadText(key);
                if (text != null)
                {
                    return text;
                }
            }
            Type art = ArtType(systemTypeInstance);
            // Unity returns null when no asset exists at the path, but for these art types this
            // stub returns a blank object, so a null check on the result does not catch a missing
            // file.
            if (art != null)
            {
                string cacheKey = art.Name + ":" + key;
                if (!loaded.TryGetValue(cacheKey, out Object placeholder))
                {
                    placeholder = (Object)Activator.CreateInstance(art, true);
                    placeholder.name = LastSegment(key);
                    loaded[cacheKey] = placeholder;
                }
                return placeholder;
            }
            // Unity's Resources.Load returns null here without logging anything, while this stub
            // also writes a warning.
            Debug.LogWarning("Resources.Load(\"" + path + "\"): nothing of type " + systemTypeInstance.Name + " there.");
            return null;
        }

        internal static string NormalizePath(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim().Trim('/');
        }

        internal static void ClearTextCache()
        {
            List<string> keys = new List<string>(loaded.Keys);
            foreach (string k in keys)
            {
                if (k.StartsWith("TextAsset:"))
                {
                    loaded.Remove(k);
                }
            }
        }

        private static Type ArtType(Type requested)
        {
            if (requested == typeof(Object) || requested == typeof(Texture))
            {
                return typeof(Texture2D);
            }
            if (requested == typeof(Texture2D) || requested == typeof(Sprite) || requested == typeof(Material) || requested == typeof(AudioClip))
            {
                return requested;
            }
            return null;
        }

        private static TextAsset LoadText(string key)
        {
            string cacheKey = "TextAsset:" + key;
            if (loaded.TryGetValue(cacheKey, out Object cached))
            {
                return (TextAsset)cached;
            }
            string file = FindFile(key);
            if (file == null)
            {
                return null;
            }
            byte[] bytes = File.ReadAllBytes(file);
            TextAsset asset = new TextAsset(Decode(bytes), bytes) { name = LastSegment(key) };
            loaded[cacheKey] = asset;
            return asset;
        }

        private static string FindFile(string key)
        {
            string basePath = Path.Combine(EngineHost.ResourcesPath, key.Replace('/', Path.DirectorySeparatorChar));
            foreach (string extension in textExtensions)
            {
                if (File.Exists(basePath + extension))
                {
                    return basePath + extension;
                }
            }
            string folder = Path.GetDirectoryName(basePath);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            string name = Path.GetFileName(basePath);
            foreach (string file in Directory.GetFiles(folder))
            {
                if (Path.GetFileNameWithoutExtension(file) == name && !file.EndsWith(".meta"))
                {
                    return file;
                }
            }
            return null;
        }

        private static string Decode(byte[] bytes)
        {
            using (StreamReader reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
            {
                return reader.ReadToEnd();
            }
        }

        private static string LastSegment(string key)
        {
            int slash = key.LastIndexOf('/');
            return slash >= 0 ? key.Substring(slash + 1) : key;
        }
    }
}
