// A stand-in for the Unity engine, written for this game's scripts: values, time, input and saved settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    // A rotation kept as its Euler angles in degrees, from 0 to 360, since nothing is rendered.
    public struct Quaternion
    {
        internal Vector3 euler;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(Vector3 e) => new Quaternion { euler = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)) };
        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public struct Bounds
    {
        public Vector3 extents;
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static bool down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    // Kept in memory; Save writes them to the host's settings file, one "key=value" a line.
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string path)
        {
            file = path;
            values = File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => values[key] = value;
        /// <summary>
        /// Settings reach the file only through this call here. Unity also writes them by itself
        /// when the application quits, which this stub's Application.Quit does not do.
        /// </summary>
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
    }
}
