// Stand-in for the rest of the Unity engine that the scripts call: input set by the host, time,
// scenes, settings kept in a file, resources, logging, web requests, and the drawing components,
// which hold their values and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { A, D, S, W }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    /// <summary>The host sets the pointer and presses buttons and keys; a press lasts until the end of the frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        public static Vector3 mousePosition { get; set; }

        public static void Press(string button) { held.Add(button); down.Add(button); }
        public static void Release(string button) { held.Remove(button); up.Add(button); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); }

        public static bool GetButtonDown(string button) { return down.Contains(button); }
        public static bool GetButton(string button) { return held.Contains(button); }
        public static bool GetButtonUp(string button) { return up.Contains(button); }
        /// <summary>
        /// Keys share the button sets under their lowercase names, so Press("w") also makes
        /// GetKey(KeyCode.W) true. Unity keeps keys apart from named buttons.
        /// </summary>
        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString().ToLowerInvariant()); }
        public static bool GetKeyDown(string key) { return down.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720; Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static bool runInBackground { get; set; }
        /// <summary>Replaces the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        /// <summary>
        /// Only prints the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
    }

    public static class Debug
    {
        public static bool Quiet;
        public static void Log(object message) { if (!Quiet) Console.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Settings kept in a JSON file, so that they last between runs; the file comes from the
    /// PLAYERPREFS_FILE setting.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        public static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            // Every change is written to the file at once; Unity keeps changes in memory until
            // Save or quit.
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { JsonElement v; return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0; }
        public static string GetString(string key) { JsonElement v; return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : string.Empty; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteAll() { Values.Clear(); File.WriteAllText(loadedFrom, "{}"); }
    }

    /// <summary>Prefabs that the host registers; any other path gives a blank placeholder (missing art).</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

        public static Object Load(string path) { return Load(path, typeof(Texture2D)); }

        public static Object Load(string path, Type type)
        {
            Func<GameObject> build;
            if (prefabs.TryGetValue(path, out build))
            {
                // A new object on each call, kept out of the scene roots; Unity returns the same
                // loaded asset each time.
                var prefab = build();
                Engine.roots.Remove(prefab.transform);
                return prefab;
            }
            // A missing path gives a blank object named after it; Unity returns null.
            var blank = (Object)Activator.CreateInstance(type == typeof(Object) ? typeof(Texture2D) : type);
            blank.name = path;
            return blank;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A web request made through HttpClient; it completes before the constructor returns. The
    /// http_proxy setting, read at each request, points it at a server on this machine.</summary>
    public class WWW
    {
        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            text = string.Empty;
            var proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) };
            try
            {
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                {
                    var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        if (headers != null && headers.ContainsKey("Content-Type"))
                            request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(headers["Content-Type"]);
                    }
                    var response = client.Send(request);
                    text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    public class Texture : Object { public int width = 256, height = 256; }
    public class Texture2D : Texture { }
    public class Sprite : Object { public Texture2D texture = new Texture2D(); }
    public class Material : Object { public Texture mainTexture; }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material materialValue;
        public Material material { get { return materialValue ?? (materialValue = new Material()); } set { materialValue = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetWidth(float start, float end) { }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TextMesh : Component { public string text = string.Empty; public Color color = Color.white; }
    public class GUIText : Behaviour { public string text; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() { }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        /// <summary>
        /// Any name gives a new clip of that name, where Unity returns null for one it lacks.
        /// </summary>
        public AnimationClip GetClip(string name) { return new AnimationClip { name = name }; }
        public bool Play() { return true; }
    }

    public class TouchScreenKeyboard { }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect area) { }
        public static void EndArea() { }
        public static void Label(string text) { }
        /// <summary>
        /// Never reports a click, unlike Unity, which returns true when the button is clicked.
        /// </summary>
        public static bool Button(string text) { return false; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = string.Empty; }
}
