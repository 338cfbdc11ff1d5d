// A plain stand-in for the Unity engine: assets shipped in the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Loads by path under Application.dataPath + "/Resources/", without extension: prefabs the host
    /// registered (EngineHost.RegisterPrefab), .json/.txt files as TextAsset, .png files as blank
    /// Sprites named after the file. Each asset is loaded once and then shared.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Only these two extensions load as TextAsset in this stub; the engine also reads other
        /// text files, such as .bytes, .csv and .xml, as TextAsset.
        /// </summary>
        private static readonly string[] TextExtensions = { ".json", ".txt" };
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return Candidates(Normalize(path)).FirstOrDefault(systemTypeInstance.IsInstanceOfType);
        }

        /// <summary>Every asset of the type in the folder and its subfolders, ordered by path.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Normalize(path);
            string prefix = folder.Length == 0 ? "" : folder + "/";
            var paths = new SortedSet<string>(StringComparer.Ordinal);
            paths.UnionWith(EngineHost.Prefabs.Select(p => p.Key).Where(k => k.StartsWith(prefix, StringComparison.Ordinal)));
            string dir = Path.Combine(Root, folder);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories))
                {
                    string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
                    paths.Add(relative.Substring(0, relative.Length - Path.GetExtension(relative).Length));
                }
            }
            return paths.SelectMany(Candidates).OfType<T>().ToArray();
        }

        private static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        internal static string Normalize(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }

        internal static void ClearCache() { s_cache.Clear(); }

        private static IEnumerable<Object> Candidates(string path)
        {
            GameObject prefab = EngineHost.FindPrefab(path);
            if ((object)prefab != null)
                yield return prefab;
            // Paths resolve only under Application.dataPath/Resources here, whereas the engine
            // searches every folder named Resources in the project.
            string file = Path.Combine(Root, path);
            foreach (string ext in TextExtensions)
            {
                if (File.Exists(file + ext))
                    yield return Cached(file + ext, () => new TextAsset(File.ReadAllText(file + ext)));
            }
            if (File.Exists(file + ".png"))
                yield return Cached(file + ".png", () => LoadSprite(file + ".png"));
        }

        /// <summary>A blank sprite of the image's size (read from the PNG header).</summary>
        private static Sprite LoadSprite(string file)
        {
            // The sprite has a size but no pixels. The engine imports the real image, and loading
            // a .png as a plain Object there gives a Texture2D.
            byte[] head = new byte[24];
            using (FileStream stream = File.OpenRead(file))
            {
                if (stream.Read(head, 0, head.Length) == head.Length && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
                    return new Sprite(Path.GetFileNameWithoutExtension(file), ReadInt(head, 16), ReadInt(head, 20));
            }
            return new Sprite(Path.GetFileNameWithoutExtension(file));
        }

        private static int ReadInt(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

        private static Object Cached(string file, Func<Object> load)
        {
            if (!s_cache.TryGetValue(file, out Object asset))
            {
                asset = load();
                asset.name = Path.GetFileNameWithoutExtension(file);
                s_cache[file] = asset;
            }
            return asset;
        }
    }

    /// <summary>A text file from Resources.</summary>
    public class TextAsset : Object
    {
        private readonly string m_text;

        public TextAsset(string text) { m_text = text ?? ""; }

        public string text { get { return m_text; } }

        public override string ToString() { return m_text; }
    }
}
