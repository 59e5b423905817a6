// Stand-in for the rest of the Unity engine the scripts call, and for the player that hosts them: frames, input, assets and levels.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Game time in frames of 1/60 s.
    /// </summary>
    public static class Time
    {
        public static float time => Host.frame / 60f;

        public static float deltaTime => 1 / 60f;
    }

    /// <summary>
    /// The screen in pixels.
    /// </summary>
    public static class Screen
    {
        public static readonly int width = 800, height = 480;
    }

    /// <summary>
    /// An orthographic camera of size 5.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => Host.All<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (point.x / Screen.width * 2 - 1) * 5 * Screen.width / Screen.height,
                camera.y + (point.y / Screen.height * 2 - 1) * 5, camera.z + point.z);
        }
    }

    public enum TouchPhase
    {
        Began
    }

    /// <summary>
    /// A finger on the screen.
    /// </summary>
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// The touch and mouse state that the host set.
    /// </summary>
    public static class Input
    {
        internal static Touch? touch;
        internal static bool mouseHeld;

        public static int touchCount => touch.HasValue ? 1 : 0;

        public static Vector3 mousePosition { get; internal set; }

        public static Touch GetTouch(int index) => touch.Value;

        public static bool GetMouseButton(int button) => mouseHeld;
    }

    /// <summary>
    /// A renderer's own material; a struct, so that each copy of a renderer has its own.
    /// </summary>
    public struct Material
    {
        public Color color;
    }

    /// <summary>
    /// Draws its object; nothing is drawn here.
    /// </summary>
    public class Renderer : Component
    {
        public Material material = new Material { color = new Color(1, 1, 1, 1) };
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// A sound; playing it only marks it as playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>
    /// Saved whole numbers, kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    /// <summary>
    /// The assets that the host stored, by name.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
    }

    public static class Application
    {
        /// <summary>
        /// At the end of the frame the scene goes and the host builds the level.
        /// </summary>
        public static void LoadLevel(int index) => Host.pendingLevel = index;
    }

    /// <summary>
    /// The engine player's side: runs frames, sets input, stores assets and builds levels.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static Action<int> LevelBuilder;
        internal static int frame, pendingLevel = -1;
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
                Frame();
        }

        /// <summary>
        /// Start, Update, physics, due invokes, destroys, then a pending level.
        /// </summary>
        public static void Frame()
        {
            frame++;
            List<MonoBehaviour> behaviours = All<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled))
                Call(behaviour, "Update", null);
            Physics2D.Step();
            for (int i = 0; i < invokes.Count; i++)
            {
                (MonoBehaviour target, string method, float due, float rate) = invokes[i];
                if (target && due > Time.time)
                    continue;
                if (target && rate > 0)
                    invokes[i] = (target, method, due + rate, rate);
                else
                    invokes.RemoveAt(i--);
                if (target)
                    Call(target, method, null);
            }
            foreach (GameObject gameObject in destroying)
            {
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                Leave(gameObject, true);
            }
            destroying.Clear();
            Input.touch = null;
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                foreach (GameObject gameObject in Scene.ToList())
                    Leave(gameObject, true);
                invokes.Clear();
                Physics2D.touching.Clear();
                LevelBuilder(level);
            }
        }

        /// <summary>
        /// A touch that begins at screen pixel (x, y) on the next frame and lasts that frame.
        /// </summary>
        public static void Tap(float x, float y)
        {
            Input.touch = new Touch { position = new Vector2(x, y), phase = TouchPhase.Began };
        }

        public static void Mouse(bool held, Vector3 position)
        {
            Input.mouseHeld = held;
            Input.mousePosition = position;
        }

        /// <summary>
        /// Keeps the object out of the scene as an asset that Resources.Load finds by name.
        /// </summary>
        public static void Store(GameObject asset)
        {
            Leave(asset, false);
            Resources.assets[asset.name] = asset;
        }

        /// <summary>
        /// Starts again from nothing: scene, time, saved numbers, input and assets.
        /// </summary>
        public static void Reset()
        {
            Scene.Clear();
            frame = 0;
            pendingLevel = -1;
            destroying.Clear();
            invokes.Clear();
            Physics2D.touching.Clear();
            PlayerPrefs.ints.Clear();
            Input.touch = null;
            Mouse(false, default);
            Resources.assets.Clear();
            LevelBuilder = null;
        }

        internal static List<T> All<T>() => Scene.SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Tell(GameObject gameObject, string method, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, method, argument);
        }

        private static void Call(MonoBehaviour behaviour, string method, object argument)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        private static void Leave(GameObject gameObject, bool destroyed)
        {
            Scene.Remove(gameObject);
            gameObject.gone = destroyed;
            foreach (Component component in gameObject.components)
                component.gone = destroyed;
            foreach (Transform child in gameObject.transform.children)
                Leave(child.gameObject, destroyed);
        }
    }
}
