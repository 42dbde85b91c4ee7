// Stand-in for Save Game Free's SaveGame (BayatGames.SaveGameFree): each identifier is a JSON file of the object's
// public fields (as Unity serializes them: arrays, lists and nested classes and structs too) in
// Application.persistentDataPath, so a save survives a restart.
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
                if (info.Properties[i].AttributeProvider is PropertyInfo) info.Properties.RemoveAt(i);
        }

        static string PathOf(string identifier) { return Path.Combine(Application.persistentDataPath, identifier); }

        public static void Save<T>(string identifier, T obj)
        {
            string path = PathOf(identifier);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(obj, options));
        }

        /// <summary>The saved object, or default(T) when nothing is saved under the identifier.</summary>
        public static T Load<T>(string identifier)
        {
            string path = PathOf(identifier);
            if (!File.Exists(path)) return default(T);
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
        }

        public static bool Exists(string identifier) { return File.Exists(PathOf(identifier)); }

        /// <summary>Deletes every save in the folder (PlayerPrefs' file, which Unity keeps elsewhere, stays).</summary>
        public static void DeleteAll()
        {
            foreach (string file in Directory.GetFiles(Application.persistentDataPath))
                if (Path.GetFileName(file) != "PlayerPrefs.json") File.Delete(file);
            foreach (string dir in Directory.GetDirectories(Application.persistentDataPath)) Directory.Delete(dir, true);
        }
    }
}
