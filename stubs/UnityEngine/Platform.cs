// Stand-in for the Unity engine (not rebuilt): input the start sets, screen, settings, prefs in
// a file, logging, the GUI (keeps the text the last frame drew), the on-screen keyboard and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition, acceleration;
        public static bool fire1Down, fire1Held;
        public static IMECompositionMode imeCompositionMode;

        /// <summary>
        /// The button name is ignored, so every button reads the one fire state; Unity tracks each
        /// button separately.
        /// </summary>
        public static bool GetButtonDown(string button) => fire1Down;
        public static bool GetButton(string button) => fire1Held;
    }

    public enum IMECompositionMode { Auto, On }

    public static class Screen
    {
        public static int width = 960, height = 720;
    }

    public static class QualitySettings
    {
        public static int antiAliasing;
    }

    public static class SystemInfo
    {
        public static string deviceModel = "PC", operatingSystem = Environment.OSVersion.ToString();
    }

    // Kept in PlayerPrefs.txt beside the start, one "key<TAB>type<TAB>value" a line.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, object> prefs = !File.Exists(file) ? new Dictionary<string, object>() :
            File.ReadAllLines(file).Select(line => line.Split('\t', 3)).ToDictionary(f => f[0], f => f[1] == "int" ? int.Parse(f[2]) : f[1] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2]);

        static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() { prefs.Clear(); Save(); }
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? (int)v : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var v) ? (float)v : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? (string)v : "";
        /// <summary>
        /// Each Set writes the whole file at once here, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
        public static void SetFloat(string key, float value) { prefs[key] = value; Save(); }
        public static void SetString(string key, string value) { prefs[key] = value; Save(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        public static void DrawTexture(Rect position, Texture image) { }
        /// <summary>
        /// Label only records its text and DrawTexture does nothing, whereas Unity draws both on
        /// screen.
        /// </summary>
        public static void Label(Rect position, string text) => drawn.Add(text);
    }

    public enum TouchScreenKeyboardType { Default }

    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard open;
        public string text;
        public bool active = true;

        /// <summary>
        /// The keyboard type is ignored here, whereas Unity uses it to pick the keyboard layout.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) =>
            open = new TouchScreenKeyboard { text = text };
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string name, string value) => fields[name] = value;
        public void AddField(string name, int value) => fields[name] = value.ToString();
    }

    // A real HTTP request, the form's fields posted; http_proxy points it elsewhere.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<HttpResponseMessage> request;
        public string error, text;

        public WWW(string url, WWWForm form)
        {
            request = http.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        // The frame clock is simulated, so the frame that resumes the coroutine waits for the reply.
        internal void Wait()
        {
            try
            {
                var response = request.Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + text;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
    }
}
