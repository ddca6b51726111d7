/*
 * Stand-in for Unity's engine: vectors, rotation about Z, maths, time, input, the plain 2D body
 * and the preferences file that the scripts in src/ use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            float k = maxDistanceDelta / distance;
            return new Vector2(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    // Only rotation about Z is kept, in degrees.
    public struct Quaternion
    {
        internal float z;

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { z = euler.z };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float cos = MathF.Cos(rotation.z * MathF.PI / 180), sin = MathF.Sin(rotation.z * MathF.PI / 180);
            return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        // Halves go to the even neighbour.
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * random.Next(0x1000001) / 0x1000000;
    }

    public static class Time
    {
        public static float deltaTime => PlayerLoop.step;
    }

    public enum KeyCode
    {
        A, D, E, S, W, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    // Keys are held down and let go by the host.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// Always the origin in this stub, whereas Unity reports the pointer's current position in
        /// screen pixels.
        /// </summary>
        public static Vector3 mousePosition => new Vector3(0, 0, 0);

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode key) && held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Unity reads axes set up in its Input Manager and eases key-driven values over time; this
        /// stub returns -1, 0 or 1 at once from the held keys, and 0 for any other axis name, where
        /// Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal")
            {
                return Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow);
            }
            return axisName == "Vertical" ? Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow) : 0;
        }

        static float Axis(KeyCode key, KeyCode arrow) => held.Contains(key) || held.Contains(arrow) ? 1 : 0;

        internal static void Press(KeyCode key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }
    }

    public enum ForceMode2D
    {
        Impulse
    }

    // No gravity and no collision solving: each physics step moves the body by its velocity.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal float? dueAngle;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        // Mass is 1.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }

        // As in Unity, the body turns at the next physics step.
        public void MoveRotation(Quaternion rotation)
        {
            dueAngle = rotation.z;
        }
    }

    public class BoxCollider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    // Floats and strings, kept in the file that PLAYERPREFS_FILE names.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string file => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        /// <summary>
        /// Every setter and delete in this stub writes the whole file at once, while Unity keeps
        /// changes in memory until PlayerPrefs.Save or a normal quit writes them.
        /// </summary>
        static void Save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(Prefs));
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out string v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Prefs[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture);
            Save();
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = "s" + value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }
}
