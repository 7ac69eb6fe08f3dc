// Stand-in for the Unity engine: time, input, screen, physics, camera, colliders, resources,
// PlayerPrefs, audio, the Android bridge and the other services the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's services on top of a host. The frame time, screen size, opened URLs and
    /// Android calls come from or go to Host, while Camera.main and ray casts search the World's
    /// objects. The camera maps screen points to world points as an unrotated orthographic view,
    /// ray casts test against axis-aligned boxes, and PlayerPrefs persists as JSON under
    /// persistentDataPath.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float deltaTime => Host.FrameTime;
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at false, whereas Unity gives true in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        /// <summary>
        /// Discards the message, whereas Unity writes it to the console and the log.
        /// </summary>
        public static void Log(object message) { }
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>
        /// Fixed values: Unity reports the actual platform and the project's version.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string version => "1.0";
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-prefs");
        /// <summary>
        /// Records the URL in Host.OpenedUrls instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
    }

    public static class Screen
    {
        public static int width => Host.ScreenWidth;
        public static int height => Host.ScreenHeight;
    }

    public static class Input
    {
        internal static bool tapped;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => World.All().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float Unit => 2 * orthographicSize / Screen.height;

        /// <summary>
        /// Ignores the camera's rotation and projection mode, whereas Unity applies both. For
        /// example, on a screen 1000 pixels high with orthographicSize 5, one pixel spans 0.01
        /// world units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / Unit + Screen.width / 2f, (w.y - c.y) / Unit + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual (Vector3 min, Vector3 max) WorldBox() => (transform.position, transform.position);
    }

    /// <summary>An axis-aligned box in world space (rotation is not applied).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3 min, Vector3 max) WorldBox()
        {
            var c = transform.TransformPoint(center);
            var s = Vector3.Scale(size, transform.lossyScale) / 2;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            return (c - s, c + s);
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider in the layer mask that the ray enters within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (var go in World.All().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
                foreach (var col in go.components.OfType<BoxCollider>())
                {
                    if (!col.enabled || col.destroyed) continue;
                    var (min, max) = col.WorldBox();
                    if (!Enter(ray, min, max, out float t) || t > maxDistance || t >= best) continue;
                    best = t;
                    hit = new RaycastHit { collider = col, distance = t, point = ray.origin + ray.direction * t };
                }
            return hit.collider != null;
        }

        static bool Enter(Ray r, Vector3 min, Vector3 max, out float t)
        {
            float t0 = float.MinValue, t1 = float.MaxValue;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
                    continue;
                }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(a, b));
                t1 = Math.Min(t1, Math.Max(a, b));
            }
            t = t0;
            return t0 <= t1 && t0 >= 0;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/name.* beside the program as a TextAsset.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Any type other than TextAsset gives null, whereas Unity loads sprites, prefabs and
            // other assets too.
            if (typeof(T) != typeof(TextAsset)) return null;
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
        }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load() =>
            values = System.IO.File.Exists(File)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, string>();

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
    }

    /// <summary>There is no sound device: it keeps play state and volume.</summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void PlayDelayed(float delay) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Legacy animation: there is no art to play.</summary>
    public class Animation : Behaviour
    {
        public bool Play() => true;
        public bool Play(string animation) => true;
    }

    public class Sprite : Object { }
    public class Material : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }

    public static class RectTransformUtility
    {
        /// <summary>Casts the camera's ray (straight along +z without one) onto the rect's plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            var ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, 0), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
            var n = rect.forward;
            float denom = n.x * ray.direction.x + n.y * ray.direction.y + n.z * ray.direction.z;
            worldPoint = Vector3.zero;
            if (Math.Abs(denom) < 1e-6f) return false;
            var d = rect.position - ray.origin;
            float t = (n.x * d.x + n.y * d.y + n.z * d.z) / denom;
            worldPoint = ray.origin + ray.direction * t;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var w)) return false;
            localPoint = rect.InverseTransformPoint(w);
            return true;
        }
    }

    public static class ScreenCapture
    {
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        /// <summary>Writes a blank PNG; a relative name goes under Application.persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename) =>
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), BlankPng);
    }

    public class WWW
    {
        [Obsolete("Use UnityWebRequest.EscapeURL instead")]
        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
    }

    /// <summary>The Android activity: each call is recorded in Host.AndroidCalls, and nothing answers.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) => Host.AndroidCalls.Add(new KeyValuePair<string, object[]>(methodName, args));
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
