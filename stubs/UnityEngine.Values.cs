// Stand-in for Unity's value types and platform services (not the engine): vectors, colours, Mathf,
// Random, Screen, Application, PlayerPrefs (kept in a file), Debug and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public Vector3 normalized
        {
            get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
        }

        public void Normalize() { this = normalized; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

        /// <summary>
        /// The comparison is exact on each float, whereas Unity's Color == counts colours that
        /// differ by a tiny amount as equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>Integer range excludes max (min when max is not above it).</summary>
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        /// <summary>
        /// The result can equal min but never max, whereas Unity's float Random.Range may return
        /// max itself.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed sizes that change only if code assigns them; Unity reports the real
        /// screen or window size and lets code only read it.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, IPhonePlayer, Android }

    public enum SystemLanguage { English, Spanish, Unknown }

    public static class Application
    {
        /// <summary>
        /// This is a fixed value, LinuxPlayer unless code assigns another, whereas Unity reports
        /// the platform the app is really running on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>The machine's culture: Spanish for es-*, else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English; }
        }

        /// <summary>
        /// The app's data folder, "&lt;documents&gt;/app/Data", so that Api.getDocumentsPath gives the documents
        /// folder: GRAPH_DOCUMENTS, else ~/Documents.
        /// </summary>
        public static string dataPath = Path.Combine(Environment.GetEnvironmentVariable("GRAPH_DOCUMENTS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Documents"), "app", "Data");
    }

    /// <summary>Keys and string values kept in one file (PlayerPrefs.path), rewritten on every change.</summary>
    public static class PlayerPrefs
    {
        static string file_path = Environment.GetEnvironmentVariable("GRAPH_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".graph-editor", "player.prefs");
        static Dictionary<string, string> values;

        public static string path
        {
            get { return file_path; }
            // Unity's PlayerPrefs has no such member; here, setting it drops the cached values, so
            // the next read loads the new file.
            set { file_path = value; values = null; }
        }

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(file_path))
                foreach (string line in File.ReadAllLines(file_path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                }
            return values;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        static void Save()
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(file_path));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(file_path, values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }

        public static string GetString(string key)
        {
            return Values().TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (Values().Remove(key)) Save();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error rather than to Unity's console and log file.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Resources
    {
        /// <summary>No assets here: every load gives a blank placeholder material of that name.</summary>
        public static Object Load(string path) { return new Material(path); }
    }
}
