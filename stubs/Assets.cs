// Stand-in for Unity's assets, sound, animation, screen, application and saved preferences
// (UnityEngine): blank named sprites and clips, an AudioSource that prints what it plays, an Animator
// that keeps its parameters, and PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip?.name); }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>();
            triggers = new List<string>();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable fields standing for a 1080 by 1920 portrait screen, while Unity's
        /// Screen.width and Screen.height are read-only properties that give the real screen size.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>From the machine's LANG: ru gives Russian, anything else English.</summary>
        public static SystemLanguage systemLanguage
        {
            // Unity reports the device's own language and has many more languages, while here only
            // the LANG variable chooses between these two values.
            get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
        }
    }

    /// <summary>Kept in the file that OCEAN_PREFS names (ocean.prefs by default), one key a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path { get { return Environment.GetEnvironmentVariable("OCEAN_PREFS") ?? "ocean.prefs"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(Path))
                    foreach (string line in File.ReadAllLines(Path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        /// <summary>Forgets what was read, so the next call reads the file again.</summary>
        public static void Reload() { values = null; }

        static void Set(string key, string value)
        {
            Values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            // Each Set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            File.WriteAllLines(Path, lines);
        }

        static string Get(string key) { return Values.TryGetValue(key, out string v) ? v : null; }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllLines(Path, new string[0]);
        }
    }
}
