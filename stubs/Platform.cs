// Stand-in for Unity's platform services: Debug, Input, PlayerPrefs (in memory, and in a file
// when the host names one), JsonUtility (handed on to System.Text.Json), Application and the
// coroutine wait.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { None, R }

    public static class Input
    {
        /// <summary>
        /// Keys the host releases in this frame.
        /// </summary>
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string file;

        /// <summary>
        /// The file that keeps the preferences between starts; setting it loads what it holds.
        /// </summary>
        public static string FilePath
        {
            get => file;
            set
            {
                file = value;
                values = File.Exists(value)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(value))
                    : new Dictionary<string, JsonElement>();
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v.GetInt32() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v.GetString() : defaultValue;
        public static void SetInt(string key, int value) => values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetString(string key, string value) => values[key] = JsonSerializer.SerializeToElement(value);

        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        internal static void Forget()
        {
            values.Clear();
            file = null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string identifier => "com.example.truckgame";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Prints the address; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        /// <summary>
        /// Tells every behaviour the application pauses and quits, then writes the preferences.
        /// </summary>
        public static void Quit()
        {
            var behaviours = Host.objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours) Host.Call(b, "OnApplicationPause", true, true);
            foreach (var b in behaviours) Host.Call(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
