// Stand-in for the smaller Unity engine classes that src/ calls: PlayerPrefs (kept in a file beside the
// program), Application, Debug, Random, Mathf, HeaderAttribute, Animator and Animation (they keep what was
// asked of them; there are no clips), TextMesh and HorizontalWrapMode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string Path => System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() => File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(Path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// This stub prints the URL to the console, whereas Unity opens it in the browser or in the
        /// app that handles it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The top is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Animator : Behaviour
    {
        public string trigger;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetTrigger(string name) => trigger = name;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip last asked for, until Stop.</summary>
        public string playing;
        /// <summary>
        /// This stub's isPlaying stays true until Stop, unlike Unity, whose isPlaying turns false
        /// when a clip ends.
        /// </summary>
        public bool isPlaying => playing != null;
        public void Play(string animation) => playing = animation;
        public void Stop() => playing = null;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public enum HorizontalWrapMode { Wrap, Overflow }
}
