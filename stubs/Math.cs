// Stand-in for the Unity engine (not the engine itself): the value types and helpers that the
// scripts in src/ call, written from those calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.0}, {y:0.0})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    /// <summary>Seeded, so that a run can be replayed; InitState picks the seed.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random(0);
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>The upper bound is exclusive for whole numbers.</summary>
        public static int Range(int min, int max) => rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    /// <summary>There is no editor console here: the log and the debug lines go nowhere.</summary>
    public static class Debug
    {
        public static void Log(object message) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Time
    {
        /// <summary>Game time runs Engine.FrameTime a frame, scaled by timeScale.</summary>
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        internal static double time, unscaledTime;
    }

    public enum KeyCode { A, C, D, J, K, O, Space, Return, Keypad1, Keypad2, LeftArrow, RightArrow }

    /// <summary>Keys come from the host through Engine.Hold and Engine.Release.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>True in the first frame after the key was let go.</summary>
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
    }

    public static class Application
    {
        public static void Quit() => Engine.Quitting = true;
    }
}
