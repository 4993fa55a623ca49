// Stand-in for the Unity engine: time, input, saved preferences, the application, the log,
// the screen and web requests, with Unity's names and meanings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => Engine.step * timeScale;
        public static float time => (float)Engine.time;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();
        public static Vector3 acceleration { get; internal set; }
        public static bool GetKey(string name) => held.Contains(name);
        // True only in the frame the key is let go.
        public static bool GetKeyUp(KeyCode key) => released.Contains(key.ToString().ToLowerInvariant());
    }

    // Kept in a file, as Unity keeps them on a device; an unset key reads 0.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        internal static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
                    values[kv[0]] = int.Parse(kv[1]);
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Application
    {
        // The load happens at the end of the frame.
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void OpenURL(string url) => Console.WriteLine("Open URL " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width => 1032;
        public static int height => 600;
    }

    // A real HTTP GET; the standard proxy setting decides where it goes.
    public class WWW
    {
        readonly System.Threading.Tasks.Task<string> request;

        public WWW(string url)
        {
            request = Get(url);
        }

        static async System.Threading.Tasks.Task<string> Get(string url)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = await client.GetAsync(url))
                    return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public bool isDone => request.IsCompleted;

        // Frames run faster than the network here, so a waiting coroutine holds its frame until the answer.
        internal bool Wait()
        {
            request.Wait();
            return true;
        }
        public string error => request.Result;
    }
}
