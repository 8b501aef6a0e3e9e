// Stand-in for the Unity engine (UnityEngine.dll): the player loop. The host (example/ or a test)
// sets sceneBuilder, loads the first scene and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static bool building;

        /// <summary>Builds the objects of the named scene, as Unity does from the scene file.</summary>
        public static Action<string> sceneBuilder;

        /// <summary>Every object in the scenes, prefabs left out.</summary>
        public static GameObject[] Objects() { return objects.Where(o => !Root(o).prefab).ToArray(); }

        static GameObject Root(GameObject o) { return o.transform.parent == null ? o : Root(o.transform.parent.gameObject); }

        /// <summary>Destroys every object, prefabs and kept ones too, and the running coroutines.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
            routines.Clear();
            Time.timeScale = 1;
            Application.quit = false;
            Application.openedURL = null;
        }

        internal static void Load(string scene, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null && !go.kept) Object.Destroy(go);
                Application.loadedLevelName = scene;
            }
            // Awake waits until the scene's fields are wired, as it does after a scene file is read.
            building = true;
            try { if (sceneBuilder != null) sceneBuilder(scene); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray()) Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (!c.awoken && !c.destroyed)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
        }

        /// <summary>One frame: Start where it is due, Update, LateUpdate, then each coroutine one step.</summary>
        public static void Frame()
        {
            Component[] live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !(c is Transform)).ToArray();
            foreach (Component c in live)
                if (!c.started && Runs(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (Component c in live)
                    if (c.started && Runs(c)) Call(c, message);
            // Whatever a coroutine yields is ignored, so each one moves exactly one step per
            // frame, whereas Unity waits out WaitForSeconds and similar yield instructions.
            foreach (var r in routines.ToArray())
                if (!Runs(r.Key) || !r.Value.MoveNext()) routines.Remove(r);
            Time.frameCount++;
            Input.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        internal static void Call(Component c, string methodName)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    // An exception thrown in a message goes straight out of Frame, whereas Unity
                    // logs it and goes on with the other components.
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class AsyncOperation
    {
        public bool isDone = true;
    }

    public class WaitForEndOfFrame { }

    public static class Application
    {
        internal static bool quit;
        public static string loadedLevelName = "";
        public static int targetFrameRate;
        /// <summary>Set by the host or a test.</summary>
        public static string persistentDataPath = System.IO.Path.GetTempPath();
        public static string openedURL;

        public static bool isQuitRequested { get { return quit; } }

        /// <summary>
        /// This only sets the flag that isQuitRequested reads; nothing exits.
        /// </summary>
        public static void Quit()
        {
            quit = true;
            Debug.Log("Application.Quit()");
        }

        /// <summary>
        /// The URL is only recorded in openedURL and logged; nothing is opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("Application.OpenURL(" + url + ")");
        }

        public static void LoadLevel(string name) { Engine.Load(name, false); }

        /// <summary>
        /// The scene is built before this returns and the operation is done at once, whereas Unity
        /// loads over later frames.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.Load(name, false);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            Engine.Load(name, true);
            return new AsyncOperation();
        }
    }
}
