// Stand-in for the Unity engine API: input, time, resources, scene loads, and the
// frame loop that the engine's player runs. Player is the stand-in's own: the host
// calls Player.Frame once a frame and reads the scene loads and quit recorded here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        LeftAlt = 308,
        Mouse0 = 323
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static int touchCount { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !heldLastFrame.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        // Set by the host: the key or mouse button is held from the next frame on.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        internal static void EndFrame()
        {
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        internal static void Reset()
        {
            held.Clear();
            heldLastFrame.Clear();
            mousePosition = new Vector3();
            touchCount = 0;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Resources
    {
        // Resources/<path>.<any extension> beside the program, as a texture named after the file.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(file) + ".*").Length == 0)
            {
                return null;
            }
            return new Texture2D { name = Path.GetFileName(file) };
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Player.quitRequested = true;
        }

        public static void LoadLevel(int index)
        {
            Player.sceneRequested = index;
        }
    }

    public static class Player
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<IEnumerator, float>> waiting = new List<KeyValuePair<IEnumerator, float>>();

        // Other scenes are not part of the project: a load or quit is only recorded.
        public static int? sceneRequested;
        public static bool quitRequested;

        // One frame: Start once before a behaviour's first Update, Update on each behaviour
        // whose object is active in the hierarchy, then the coroutines whose wait is over.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in current)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            KeyValuePair<IEnumerator, float>[] routines = waiting.ToArray();
            waiting.Clear();
            foreach (KeyValuePair<IEnumerator, float> routine in routines)
            {
                float left = routine.Value - deltaTime;
                if (left > 0)
                {
                    waiting.Add(new KeyValuePair<IEnumerator, float>(routine.Key, left));
                }
                else
                {
                    Resume(routine.Key);
                }
            }
            Input.EndFrame();
        }

        // Clears the scene's behaviours, coroutines, input and requests, for a new scene.
        public static void Reset()
        {
            behaviours.Clear();
            waiting.Clear();
            Input.Reset();
            sceneRequested = null;
            quitRequested = false;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // Any yield but WaitForSeconds resumes on the next frame here. Unity waits on what
                // some yields name, such as a Coroutine.
                waiting.Add(new KeyValuePair<IEnumerator, float>(routine, wait == null ? 0 : wait.seconds));
            }
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            System.Reflection.MethodInfo info = behaviour.GetType().GetMethod(method,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            info?.Invoke(behaviour, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Player.sceneRequested = sceneBuildIndex;
        }
    }
}
