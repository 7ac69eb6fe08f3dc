// Stand-in for the Unity engine: the host's part. Not Unity API: whatever plays the host (the start,
// the tests) runs frames, taps, drags and reads what the Android side was asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Fixed time step of one frame, in seconds.</summary>
        public const float FrameTime = 0.02f;

        /// <summary>What Screen.width and Screen.height answer.</summary>
        public static int ScreenWidth = 720, ScreenHeight = 1280;

        /// <summary>Raised once a frame after every Update, with Time already advanced (DOTween).</summary>
        public static event Action Tick;

        /// <summary>Each call made on the Android activity: method name and arguments.</summary>
        public static readonly List<KeyValuePair<string, object[]>> AndroidCalls = new List<KeyValuePair<string, object[]>>();

        /// <summary>Each URL given to Application.OpenURL.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>Exceptions thrown by scripts during frames (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void RaiseTick() { Tick?.Invoke(); }

        /// <summary>Destroys every object, kills tweens, clears the records, sets the clock to 0 and
        /// keeps PlayerPrefs in the given folder (a new temporary one when none is given).</summary>
        public static void Reset(string persistentDataPath = null)
        {
            World.Reset();
            DG.Tweening.DOTween.KillAll();
            Umeng.Analytics.Reset();
            AndroidCalls.Clear();
            OpenedUrls.Clear();
            Errors.Clear();
            ScreenWidth = 720;
            ScreenHeight = 1280;
            Application.persistentDataPath = persistentDataPath ??
                Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerPrefs.Load();
        }

        public static void Frame() => World.Frame();

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) World.Frame();
        }

        /// <summary>Runs frames for the given time.</summary>
        public static void Seconds(float s) => Frames((int)Math.Ceiling(s / FrameTime - 1e-3));

        /// <summary>A touch at a screen point: Input.mousePosition and GetMouseButtonDown(0) for one frame.</summary>
        public static void Tap(Vector2 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.tapped = true;
            World.Frame();
        }

        /// <summary>Taps where the object is seen through the main camera.</summary>
        public static void Tap(GameObject worldObject) => Tap(Camera.main.WorldToScreenPoint(worldObject.transform.position));

        /// <summary>A drag of a UI object to a screen point: OnBeginDrag where it is, OnDrag, OnEndDrag
        /// at the point, on its drag handlers, a frame after each.</summary>
        public static void Drag(GameObject uiObject, Vector2 toScreenPoint)
        {
            var canvas = uiObject.GetComponentInParent<Canvas>();
            var cam = canvas != null ? canvas.worldCamera : null;
            var from = (Vector2)(cam ?? Camera.main).WorldToScreenPoint(uiObject.transform.position);
            var data = new PointerEventData { pointerId = 0, position = from, pressEventCamera = cam };
            var handlers = uiObject.GetComponents<MonoBehaviour>();
            foreach (var h in handlers.OfType<IBeginDragHandler>()) h.OnBeginDrag(data);
            World.Frame();
            data.position = toScreenPoint;
            foreach (var h in handlers.OfType<IDragHandler>()) h.OnDrag(data);
            World.Frame();
            foreach (var h in handlers.OfType<IEndDragHandler>()) h.OnEndDrag(data);
            World.Frame();
        }

        /// <summary>The screen point of a world position through the main camera.</summary>
        public static Vector2 ScreenPoint(Vector3 world) => Camera.main.WorldToScreenPoint(world);
    }
}
