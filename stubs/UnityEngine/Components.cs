// A stand-in for the Unity engine, not the engine: the plain components and values that src/ uses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length <= maxDistanceDelta || length == 0) return target;
            return current + d * (maxDistanceDelta / length);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Animator : Component
    {
        // Animation is the renderer's part, and none is here: the parameter goes nowhere.
        public void SetBool(string name, bool value) { }
    }

    public class AudioClip : Object
    {
        // A blank placeholder: a twentieth of a second of silence.
        public float length { get; } = 0.05f;

        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        private AudioClip playing;
        private float end;

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(name + " plays " + clip?.name);
            playing = clip;
            end = Time.time + (clip?.length ?? 0);
        }

        // Plays the clip where it is, on no object of the scene.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("Plays " + clip?.name + " at " + position);

        // Its object went inactive: a clip that has not played out is cut off.
        internal void Stop()
        {
            if (playing != null && Time.time < end) Debug.Log(name + " stops " + playing.name);
            playing = null;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static bool buttonDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
    }

    public static class Application
    {
        public static void Quit() => Debug.Log("Application quits");
    }

    public static class Debug
    {
        private static readonly HashSet<string> shown = new HashSet<string>();

        // Collapsed as the console does: a message is printed the first time it comes after a clear.
        public static void Log(object message)
        {
            if (shown.Add(message?.ToString())) Console.WriteLine(message);
        }

        public static void ClearDeveloperConsole() => shown.Clear();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Debug.Log("Loads scene " + sceneName);
    }
}
