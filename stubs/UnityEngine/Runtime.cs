// Stand-in for the Unity engine, written from this game's calls: time, input, the log, the
// application, the camera and the rendering and sound components (which draw and play nothing).
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each frame counts as exactly one sixtieth of a second here, unlike Unity, which reports
        /// the real time since the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> nextKeys = new HashSet<string>();
        internal static Touch[] nextTouches = new Touch[0];
        private static readonly HashSet<string> keys = new HashSet<string>();
        private static Touch[] touches = new Touch[0];

        public static Vector3 acceleration { get; internal set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(string name) => keys.Contains(name);

        internal static void BeginFrame()
        {
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
            touches = nextTouches;
            nextTouches = new Touch[0];
        }

        internal static void EndFrame()
        {
            keys.Clear();
            touches = new Touch[0];
        }

        internal static void Clear()
        {
            nextKeys.Clear();
            nextTouches = new Touch[0];
            EndFrame();
            acceleration = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

    public static class Application
    {
        // the game's target
        public static RuntimePlatform platform => RuntimePlatform.Android;

        // a folder of the player's own, or the one named by PERSISTENT_DATA_PATH
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PlanetJump");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The URL is only logged, unlike Unity, which opens it with the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 20f;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        /// <summary>
        /// The first Camera on an active object is returned whatever its tag or enabled flag,
        /// unlike Unity, which looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        // screen pixels to world units, linearly around the camera's position
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / pixelHeight;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - pixelWidth / 2f) * unitsPerPixel, at.y + (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
        }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipY;
    }

    public class ParticleSystem : Component
    {
        public void Simulate(float t, bool withChildren, bool restart) { }
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }
}
