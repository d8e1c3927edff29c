// Stand-in for Unity's Object, TextAsset and Resources: Resources.Load reads the file
// Assets/**/Resources/<path>.<any extension> under the current folder.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of what the engine loads or creates.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Destroys a GameObject with its behaviours, or one behaviour.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                MonoBehaviour.live.RemoveAll(b => b.gameObject == go);
            }
            else
            {
                MonoBehaviour.live.Remove(obj as MonoBehaviour);
            }
        }
    }

    /// <summary>
    /// A text file asset.
    /// </summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    /// <summary>
    /// Assets under the project's Resources folders.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The asset at path, without extension, in any Resources folder under Assets; null where
        /// there is none.
        /// </summary>
        public static Object Load(string path)
        {
            if (!Directory.Exists("Assets"))
            {
                return null;
            }
            string file = Directory.EnumerateDirectories("Assets", "Resources", SearchOption.AllDirectories)
                .Select(dir => Path.Combine(dir, path))
                .Where(p => Directory.Exists(Path.GetDirectoryName(p)))
                .SelectMany(p => Directory.EnumerateFiles(Path.GetDirectoryName(p), Path.GetFileName(p) + ".*"))
                .FirstOrDefault();
            if (file == null)
            {
                return null;
            }
            return new TextAsset { text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
        }
    }
}
