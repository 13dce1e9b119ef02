// Stand-in for the Unity engine: assets, renderers, animators, audio, Resources, PlayerPrefs and the
// immediate-mode GUI. Nothing is drawn or played: a sound is a SOUND line, the rest keeps its state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Font : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController;

        public string state { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;

        /// <summary>
        /// Only records the state name here; Unity also starts playing that state.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints the clip's name and ignores volumeScale, unlike Unity, which plays the clip
        /// at that volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine("SOUND " + clip?.name);

        /// <summary>
        /// Does nothing here, unlike Unity, where Stop halts the source's playback.
        /// </summary>
        public void Stop()
        {
        }
    }

    // Finds assets by path, without extension, under the Resources folder beside the program.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            if (Player.prefabs.TryGetValue(path, out var prefab))
            {
                return prefab;
            }
            if (!loaded.TryGetValue(path, out var asset))
            {
                var folder = Path.Combine(root, Path.GetDirectoryName(path));
                var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                Object found = path.Split('/')[0] switch
                {
                    "Sounds" => new AudioClip(),
                    "Fonts" => new Font(),
                    "Sprites" => new Sprite(),
                    _ => null
                };
                loaded[path] = asset = file == null ? null : found;
                if (asset != null)
                {
                    asset.name = Path.GetFileNameWithoutExtension(file);
                }
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(root, path);
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder).Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f))).Where(a => a != null).ToArray()
                : new T[0];
        }
    }

    // Kept in memory; read from PlayerPrefs.txt in the working directory at first use, written by Save.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteKey(string key) => values.Remove(key);

        public static int GetInt(string key) => values.TryGetValue(key, out var value) && int.TryParse(value, out var i) ? i : 0;

        public static void SetInt(string key, int value) => values[key] = value.ToString();

        public static string GetString(string key) => values.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value) => values[key] = value;

        public static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "\t" + p.Value));
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    // Each label or button of a frame is recorded as its text and place, for the host to list.
    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; }

        /// <summary>
        /// The style is ignored here; Unity draws the text with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) =>
            Player.Labels.Add(text.Replace('\n', ' ') + " @ " + Math.Round(position.x) + "," + Math.Round(position.y));

        /// <summary>
        /// Always false here, unlike Unity, which returns true on the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Label(position, text, null);
            return false;
        }
    }

    public static class GUIUtility
    {
        public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) => screenPoint;
    }
}
