// Stand-in for the Unity engine's value types, assets and plain components that the game's
// scripts use. Art and sounds are blank placeholders; what would be seen or heard is recorded in
// EngineHost.Events.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public void PlayOneShot(AudioClip clip) => EngineHost.Events.Add("sound " + clip.name);
    }

    public class ParticleSystem : Component
    {
        public void Emit(int count) => EngineHost.Events.Add($"particles {name} {count} at {transform.position}");
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 1f / 30f;
    }

    public static class Application
    {
        public static void Quit()
        {
            EngineHost.Events.Add("application quit");
            EngineHost.HasQuit = true;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The float form includes both ends; the int form leaves out max.
        public static float Range(float min, float max) => min + (float)(random.NextDouble() * (max - min));
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Resources
    {
        /// <summary>The game's art, sounds and fonts are missing: a blank placeholder named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var asset = (T)Activator.CreateInstance(typeof(T), nonPublic: true);
            asset.name = path;
            return asset;
        }
    }

    /// <summary>Stand-in for the social platform: the sign-in is not rebuilt, so a report is only recorded.</summary>
    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            EngineHost.Events.Add($"achievement {achievementID} {progress}");
            callback?.Invoke(false);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
