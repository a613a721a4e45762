// Stand-in for Unity's static services: Time, Input, Screen, Debug, Application, Resources, GUI.
// Input is fed by the host (StandIn.Host); Resources serves what the host registered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's static services with values the host drives: each Advance is one frame of
    /// exactly 1/60 s scaled by timeScale, whereas Unity measures each frame's real length, and
    /// Input holds touches, keys and mouse state that EndFrame ages once a frame.
    /// </summary>
    public static class Time
    {
        internal const float FrameLength = 1f / 60f;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = FrameLength * timeScale;
            time += deltaTime;
            realtimeSinceStartup += FrameLength;
        }

        internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; realtimeSinceStartup = 0; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

    /// <summary>Began, Moved and Ended last one frame; a finger that is down holds Fire1, as on a phone.</summary>
    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static Vector3 mouse;

        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Any button name other than Fire1 gives false here, unlike Unity, which throws for a
        /// button not set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && (mouseHeld || touchList.Count > 0);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static Vector3 mousePosition => mouse;

        internal static void EndFrame()
        {
            for (int i = touchList.Count - 1; i >= 0; i--)
            {
                Touch t = touchList[i];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touchList.RemoveAt(i); continue; }
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }

        internal static void Reset() { touchList.Clear(); keysDown.Clear(); mouseHeld = mouseDown = mouseUp = false; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message + "");
        public static void LogError(object message) => Engine.Log(message + "", true);
        public static void LogException(Exception exception) => Engine.Exception(exception);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying => true;
        internal static readonly List<string> openedUrls = new List<string>();

        /// <summary>Ends the run: behaviours get OnApplicationQuit and the host stops.</summary>
        public static void Quit()
        {
            if (Engine.quitRequested) return;
            Engine.quitRequested = true;
            Engine.Broadcast("OnApplicationQuit", false);
            Engine.quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }

    /// <summary>Serves what the host registered; missing art comes back as a blank placeholder.</summary>
    public static class Resources
    {
        internal const float PlaceholderClipLength = 1f;
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (assets.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o)) return o;
            if (systemTypeInstance != typeof(Sprite) && systemTypeInstance != typeof(AudioClip) && systemTypeInstance != typeof(Texture2D)) return null;
            if (!placeholders.TryGetValue((path, systemTypeInstance), out o))
            {
                o = (Object)Activator.CreateInstance(systemTypeInstance, true);
                o.name = path.Substring(path.LastIndexOf('/') + 1);
                if (o is AudioClip clip) clip.length = PlaceholderClipLength;
                placeholders[(path, systemTypeInstance)] = o;
            }
            return o;
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        /// <summary>
        /// Draws nothing in this stub, unlike Unity.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
