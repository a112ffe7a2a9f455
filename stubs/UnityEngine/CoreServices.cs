// Stand-in for the Unity engine's services: Application, Debug, PlayerPrefs (kept in one file),
// WWW (a real HTTP request) and Resources.FindObjectsOfTypeAll.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// A fixed id in this stub; in Unity it is the bundle identifier set for the build.
        /// </summary>
        public static string identifier { get { return "com.example.wrestling"; } }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.persistentDataPath);
                return Engine.persistentDataPath;
            }
        }

        /// <summary>
        /// Only prints the URL, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            Engine.quitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(condition, stackTrace, type);
        }

        internal static void ClearHandlers() { logMessageReceived = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message + "", "", LogType.Log); }
        public static void LogError(object message) { Write(message + "", "", LogType.Error); }
        public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace + "", LogType.Exception); }

        static void Write(string message, string stackTrace, LogType type)
        {
            Console.WriteLine("[" + type + "] " + message);
            Application.RaiseLog(message, stackTrace, type);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }

        internal static void Reload(bool keepSavedData)
        {
            values = null;
            if (!keepSavedData && File.Exists(FilePath)) File.Delete(FilePath);
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

        /// <summary>
        /// Every set rewrites the file at once, while Unity keeps changes in memory until Save or a
        /// normal quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        static string Get(string key, string kind)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "i:");
            return v == null ? defaultValue : int.Parse(v);
        }

        public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public class WWW
    {
        /// <summary>
        /// Requests give up after five seconds here; Unity's WWW has no timeout of its own.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly Task task;
        string result = "";

        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return isDone ? result : ""; } }

        public WWW(string url)
        {
            task = Send(url, new HttpRequestMessage(HttpMethod.Get, url));
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
            foreach (KeyValuePair<string, string> header in headers)
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value)) request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            task = Send(url, request);
        }

        async Task Send(string url, HttpRequestMessage request)
        {
            try
            {
                HttpResponseMessage response = await client.SendAsync(request);
                result = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            Console.WriteLine("[WWW] " + request.Method + " " + url + ": " + (error ?? "done, " + result.Length + " bytes"));
        }

        // Frames run faster than the wall clock: a frame waits for the request, so it is done within the next frame.
        internal void WaitBriefly() { task.Wait(TimeSpan.FromSeconds(6)); }
    }

    public static partial class Resources
    {
        public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.TrackedObjects(type); }
    }
}
