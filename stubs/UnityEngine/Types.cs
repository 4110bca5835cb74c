// Stand-in for the Unity engine (not Unity itself): values, time, input, resources, saving and
// logging, with only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, where Quaternion.identity is (0, 0, 0, 1), this stub's identity is the
    /// all-default value with every component zero.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message?.ToString() ?? "Null");

        /// <summary>
        /// Unlike Unity's Debug.LogError, which only logs, this one also counts each call in
        /// Engine.Errors and sends the text through Engine.Output with an "Error: " prefix.
        /// </summary>
        public static void LogError(object message)
        {
            Engine.Errors++;
            Engine.Output("Error: " + message);
        }

        public static void LogException(Exception exception) => LogError(exception);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => Engine.FrameStep * timeScale;
    }

    public static class Input
    {
        public static bool anyKey => Engine.Keys.Count > 0;
        public static bool GetKey(string name) => Engine.Keys.Contains(name);
        public static bool GetKeyUp(string name) => Engine.lastKeys.Contains(name) && !Engine.Keys.Contains(name);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Sprite[]> loaded = new Dictionary<string, Sprite[]>();

        // One Sprite per image in Resources/<path>/ beside the program, sorted and named by file.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Sprite[] sprites))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                sprites = !Directory.Exists(dir) ? new Sprite[0] : Directory.GetFiles(dir, "*.png").OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
                loaded[path] = sprites;
            }
            // Unlike Unity, whose LoadAll<T> returns only the assets of type T, this stub makes
            // only Sprites from .png files, so any T other than Sprite or Object throws when the
            // array is cast.
            return sprites.Cast<T>().ToArray();
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, Options);
    }

    public static class Application
    {
        // The folder is named by the GAME_DATA_PATH environment variable, else SaveData beside the program.
        public static string persistentDataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "SaveData")).FullName;

        /// <summary>
        /// Unlike Unity's Application.Quit, which closes the player, this stub only raises
        /// Engine.QuitRequested and the program keeps running.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }
}
