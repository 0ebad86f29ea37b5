// Stand-in for the Unity engine: Resources, finding the assets the host registered under a path, else a text file under Resources/ beside the program as a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Host side: what the built game would hold under Resources/<path>.
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue(path, out Object asset))
            {
                asset = LoadText(path);
                if (asset != null)
                    assets[path] = asset;
            }
            if (asset is T found)
                return found;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
                return go.GetComponent<T>();
            return null;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { loaded = Load<T>(path) };
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        private static TextAsset LoadText(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder))
                return null;
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        internal static void Reset()
        {
            assets.Clear();
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(data); }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
