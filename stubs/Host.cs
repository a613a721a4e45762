// Host members of the stand-ins (not Unity API): what the engine's player would do, for example/
// and tests/ only. Boot, register scenes and resources, run frames, feed input, pause and quit.
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using CodeStage.AntiCheat.ObscuredTypes;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StandIn
{
    public static class Host
    {
        /// <summary>Errors logged since boot, uncaught script exceptions among them.</summary>
        public static IReadOnlyList<string> Errors => Engine.errors;
        public static IReadOnlyList<(TimeSpan delay, string title, string message)> Notifications => NotificationManager.scheduled;
        public static IReadOnlyList<string> OpenedUrls => Application.openedUrls;
        public static bool Echo { get => Engine.echo; set => Engine.echo = value; }
        public static bool QuitRequested => Engine.quitRequested;
        public static string SceneName => Engine.activeScene;

        public static void RegisterScene(string name, Action build)
        {
            if (!Engine.sceneOrder.Contains(name)) Engine.sceneOrder.Add(name);
            Engine.scenes[name] = build;
        }

        public static void RegisterResource(string path, UnityEngine.Object asset) => Resources.assets[path] = asset;

        /// <summary>Builds a prefab: objects made inside build are assets, not live in the scene.</summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            bool outer = Engine.buildingAsset;
            Engine.buildingAsset = true;
            try { GameObject g = build(); RegisterResource(path, g); return g; }
            finally { Engine.buildingAsset = outer; }
        }

        /// <summary>
        /// A new launch: clears the engine, reads the saved prefs again (from PREFS_FILE), runs the
        /// game's [RuntimeInitializeOnLoadMethod] methods around loading the first scene.
        /// </summary>
        public static void Boot(Assembly game, string firstScene)
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            HOTween.Clear();
            NotificationManager.CancelAll();
            Application.openedUrls.Clear();
            ObscuredPrefs.Reload();
            RunInitializers(game, RuntimeInitializeLoadType.BeforeSceneLoad);
            SceneManager.LoadScene(firstScene);
            Engine.LoadNow();
            RunInitializers(game, RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static void RunInitializers(Assembly game, RuntimeInitializeLoadType when)
        {
            foreach (Type t in game.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is { } a && a.loadType == when) m.Invoke(null, null);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !Engine.quitRequested; i++) Engine.Frame();
        }

        /// <summary>Runs the frames of that many seconds of real time (60 a second).</summary>
        public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds * 60));

        public static void TouchDown(Vector2 position)
        {
            Input.touchList.Clear();
            Input.touchList.Add(new Touch { position = position, phase = TouchPhase.Began });
        }

        public static void TouchMove(Vector2 delta)
        {
            if (Input.touchList.Count == 0) return;
            Touch t = Input.touchList[0];
            t.position += delta;
            t.deltaPosition = delta;
            t.phase = TouchPhase.Moved;
            Input.touchList[0] = t;
        }

        public static void TouchUp()
        {
            if (Input.touchList.Count == 0) return;
            Touch t = Input.touchList[0];
            t.phase = TouchPhase.Ended;
            Input.touchList[0] = t;
        }

        public static void Mouse(bool held, Vector2 position)
        {
            Input.mouseDown = held && !Input.mouseHeld;
            Input.mouseUp = !held && Input.mouseHeld;
            Input.mouseHeld = held;
            Input.mouse = position;
        }

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        /// <summary>The active object of that name; a copy made by Instantiate answers to its original's name too.</summary>
        public static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");

        /// <summary>What a tap on the button does: its onClick, if it is active and interactable.</summary>
        public static bool Click(GameObject target)
        {
            Button b = target != null && target.activeInHierarchy ? target.GetComponent<Button>() : null;
            if (b == null || !b.interactable) return false;
            b.onClick.Invoke();
            return true;
        }

        /// <summary>Wires a click as the inspector does: the target's method by name, kept by Instantiate.</summary>
        public static void WireClick(Button button, UnityEngine.Object target, string method) => button.onClick.persistent.Add((target, method));

        /// <summary>Typing into a field: the text as the player enters it, cut to the field's limit.</summary>
        public static void Type(InputField field, string text) =>
            field.text = field.characterLimit > 0 && text.Length > field.characterLimit ? text.Substring(0, field.characterLimit) : text;

        public static void Pause() => Engine.Broadcast("OnApplicationPause", false, true);
        public static void Resume() => Engine.Broadcast("OnApplicationPause", false, false);
        public static void Quit() => Application.Quit();

        public static IEnumerable<GameObject> Objects() => Engine.LiveObjects();
    }
}
