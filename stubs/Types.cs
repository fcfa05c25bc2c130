// Stand-in for the Unity engine, not the engine itself: the value types and static helpers the
// scripts use, and PlayerPrefs kept in one text file in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>
    /// Keeps the Euler angles it was given.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// Both ends can come out.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * random.Next(int.MaxValue) / (int.MaxValue - 1f);

        /// <summary>
        /// The upper end is left out.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    /// <summary>
    /// A frame always takes deltaTime seconds of game time.
    /// </summary>
    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static int frameCount;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    /// <summary>
    /// One "key=value" line a key in PlayerPrefs.txt; every call reads the file, every set writes it.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        static void Write(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static int GetInt(string key, int defaultValue) => HasKey(key) ? int.Parse(Read()[key]) : defaultValue;

        public static string GetString(string key, string defaultValue) => Read().GetValueOrDefault(key, defaultValue);

        public static void SetInt(string key, int value) => Write(key, value.ToString());

        public static void SetString(string key, string value) => Write(key, value);

        public static void DeleteAll() => File.Delete(file);
    }
}
