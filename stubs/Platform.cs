// Stand-in for the Unity engine's PlayerPrefs, Resources and Application. PlayerPrefs are kept in
// a file, PlayerPrefs.txt beside the program unless EngineStandIn.Reset names another.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Reads the prefs file on first use into a cache, which Open drops. Only ints are stored, and
    /// each SetInt rewrites the whole file at once, unlike Unity, which writes on Save or quit.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save(path);
        }

        internal static void Save(string file)
        {
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Open(string file)
        {
            path = file;
            values = null;
        }
    }

    public class ScriptableObject : Object { }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/{path}.json beside the program: "class" names the asset's class, and the
        /// other entries fill its fields.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            string json = File.ReadAllText(file);
            string name = JsonDocument.Parse(json).RootElement.GetProperty("class").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
            return (Object)JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    /// <summary>
    /// Unity's enum lists many more languages, but any other culture gives Unknown here.
    /// </summary>
    public enum SystemLanguage { English, Russian, Unknown }

    public static class Application
    {
        /// <summary>
        /// The device's language, from the process's culture (LANG).
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                SystemLanguage language;
                return Enum.TryParse((culture.IsNeutralCulture ? culture : culture.Parent).EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }
    }
}
