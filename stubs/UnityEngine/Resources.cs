// Stand-in for UnityEngine.Resources and TextAsset: Load reads the text assets shipped under src/Resources
// (copied to the output's Resources folder) as <path>.json, .txt or .csv; art is not shipped, so it gives null.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    public static class Resources
    {
        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string ext in new[] { ".json", ".txt", ".csv" })
            {
                string file = Path.Combine(Folder, path + ext);
                if (File.Exists(file))
                {
                    TextAsset asset = new TextAsset(File.ReadAllText(file));
                    asset.name = Path.GetFileName(path);
                    return asset;
                }
            }
            return null;
        }
    }
}
