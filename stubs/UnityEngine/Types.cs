// Stand-in for the Unity engine: values, plain physics (flat ground at y = 0, nothing moves by
// itself), sound, materials, sprites, preferences, resources and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
        public static Vector3 operator -(Vector3 a) { return a * -1; }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
    }

    public class WheelCollider : Component
    {
        /// <summary>Set by the host, as a physics engine would.</summary>
        public float rpm;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float radius;
        public float suspensionDistance;
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>Against flat ground at y = 0: a hit where the ray points down and meets it within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            float steps = origin.y / -direction.y;
            hitInfo = new RaycastHit { point = origin + direction * steps };
            return direction.y < 0 && origin.y >= 0 && steps * direction.magnitude <= maxDistance;
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Sprite : Object
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Resources
    {
        /// <summary>One per image file in Resources/path beside this assembly, named by the file name, in name order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder)
                .Where(file => new[] { ".png", ".jpg" }.Contains(Path.GetExtension(file).ToLowerInvariant()))
                .OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => new T { name = Path.GetFileNameWithoutExtension(file) })
                .ToArray();
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; }
    }
}
