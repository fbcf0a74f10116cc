// Stand-in for the Unity engine, written from how the scripts in src/ use it: time, screen, input, GUI,
// the device (a printed line for each of vibrate, open URL and quit), PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / Engine.FramesPerSecond;
        public static float time => (float)Engine.frame / Engine.FramesPerSecond;
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1200;
        public static float dpi => 320;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static Touch[] touches => Engine.touches.ToArray();
    }

    public enum TextAnchor { MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public Font font;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;
    }

    public static class GUI
    {
        public static Color backgroundColor;

        public static void Label(Rect position, string text, GUIStyle style) => Engine.labels.Add((position, text));

        /// <summary>True in the frame of a click inside the button.</summary>
        public static bool Button(Rect position, Texture image) => Engine.click is Vector2 point && position.Contains(point);
    }

    public enum SystemLanguage { English, French, German, Italian, Portuguese, Spanish, Unknown }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>Follows the current UI culture; a language the enum lacks gives Unknown.</summary>
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language)
                ? language : SystemLanguage.Unknown;

        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            quitting?.Invoke();
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[vibrate]");
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Integer values in memory, written by Save to a file beside the program and read back by the next run.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }
    }

    public static class Resources
    {
        /// <summary>The text of Resources/&lt;path&gt;.* beside the program, null if there is none.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string found = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            return found == null ? null : new TextAsset { name = path, text = File.ReadAllText(found) };
        }
    }
}
