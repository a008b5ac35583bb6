// Stand-in for the Unity engine's device layer: touch input set by the host, the screen, the
// application (OpenURL prints a line), Debug.Log, PlayerPrefs kept in a file, sound through
// AudioSource (each sound played prints a line) and web requests that follow the host's online state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
        public float deltaTime;
    }

    /// <summary>One finger, pressed and lifted by the host, at the middle of the screen.</summary>
    public static class Input
    {
        internal static bool touching;
        private static bool _wasTouching;

        /// <summary>Puts a finger on the screen (true) or lifts it (false).</summary>
        public static void SetTouch(bool down) => touching = down;

        public static int touchCount => touching ? 1 : 0;
        public static Vector3 mousePosition => new Vector3(Screen.width / 2f, Screen.height / 2f);
        public static bool GetMouseButtonDown(int button) => button == 0 && touching && !_wasTouching;
        public static bool GetKeyDown(KeyCode key) => false;

        public static Touch GetTouch(int index) => new Touch
        {
            phase = _wasTouching ? TouchPhase.Stationary : TouchPhase.Began,
            position = mousePosition,
            deltaTime = Time.deltaTime
        };

        internal static void EndFrame() => _wasTouching = touching;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Engine.Output("[url] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output("[log] " + message);
        public static void LogWarning(object message) => Engine.Output("[warning] " + message);
    }

    /// <summary>Typed values, kept in a text file (FilePath) when Save is called; in memory only while FilePath is null.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private static string _filePath;

        public static string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;
                _values.Clear();
                if (value == null || !File.Exists(value)) return;
                foreach (var line in File.ReadAllLines(value))
                {
                    var parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Uri.UnescapeDataString(parts[0]), text = Uri.UnescapeDataString(parts[2]);
                    _values[key] = parts[1] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
                        : parts[1] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => _values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => _values[key] = value;
        public static void SetString(string key, string value) => _values[key] = value;
        public static bool HasKey(string key) => _values.ContainsKey(key);
        public static void DeleteKey(string key) => _values.Remove(key);
        public static void DeleteAll() => _values.Clear();

        public static void Save()
        {
            if (_filePath == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath)));
            File.WriteAllLines(_filePath, _values.Select(p => Uri.EscapeDataString(p.Key) + "\t" +
                (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" +
                Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Plays nothing aloud: each sound started prints "[sound] NAME VOLUME".</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public void Play() => Print(clip, volume);

        public void Stop() { }

        public void PlayOneShot(AudioClip oneShot, float volumeScale) => Print(oneShot, volumeScale);

        private void Print(AudioClip sound, float level)
        {
            if (!mute && sound != null) Engine.Output("[sound] " + sound.name + " " + level.ToString("0.##", CultureInfo.InvariantCulture));
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    /// <summary>No traffic leaves the machine: a request completes on the next frame, with an error while the host has the device offline.</summary>
    public class UnityWebRequest : IDisposable
    {
        public int timeout;
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest();

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Engine.NextFrame(() =>
            {
                error = Engine.Online ? null : "Cannot resolve destination host";
                operation.isDone = true;
            });
            return operation;
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        public void Dispose() { }
    }
}
