// Stand-in for the Unity engine: time, screen, input, the device and the OS, PlayerPrefs,
// Resources and scene loading. The host sets the screen, the platform and the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Time {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time;
    }

    public static class Screen {
        public static int width;
        public static int height;
        public static int sleepTimeout;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Space }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public TouchPhase phase;
    }

    /// <summary>
    /// Axes and acceleration hold until the host changes them; keys, mouse buttons and touches
    /// last one frame.
    /// </summary>
    public static class Input {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static Touch[] touches;

        public static int touchCount {
            get { return touches.Length; }
        }

        /// <summary>
        /// Unity throws an ArgumentException for an axis that is not set up, but this stub returns
        /// 0 for any name the host has not set.
        /// </summary>
        public static float GetAxis(string axisName) {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }

        internal static void EndFrame() {
            keysDown.Clear();
            mouseButtonsDown.Clear();
            touches = new Touch[0];
        }

        internal static void Reset() {
            EndFrame();
            axes.Clear();
            acceleration = Vector3.back;
        }

        static Input() {
            Reset();
        }
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

        public static void OpenURL(string url) {
            Console.WriteLine("open URL: " + url);
        }
    }

    public static class Handheld {
        public static void Vibrate() {
            Console.WriteLine("vibrate");
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine("log: " + message);
        }
    }

    public static class QualitySettings {
        public static int antiAliasing;
    }

    /// <summary>
    /// Kept in the file that the host opens, one "key=value" a line; in memory when it opens none.
    /// </summary>
    public static class PlayerPrefs {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        public static void Open(string file) {
            path = file;
            values.Clear();
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue) { return HasKey(key) ? int.Parse(values[key]) : defaultValue; }
        public static string GetString(string key, string defaultValue) { return HasKey(key) ? values[key] : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        /// <summary>
        /// Unity writes to disk on PlayerPrefs.Save or on quit, but this stub rewrites the whole
        /// file on every set.
        /// </summary>
        public static void SetString(string key, string value) {
            values[key] = value;
            if (path != null)
                File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Resources {
        /// <summary>
        /// Unity returns null when the asset is not of the given type, but this stub ignores the
        /// type and returns whatever is stored under the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) {
            return Engine.resources.TryGetValue(path, out Object asset) ? asset : null;
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) {
            Console.WriteLine("load scene: " + sceneName);
            Engine.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.Advertisements {
    /// <summary>
    /// Stand-in for the ad service: always ready; showing an ad prints a line.
    /// </summary>
    public static class Advertisement {
        public static bool IsReady() { return true; }

        public static void Show() {
            Console.WriteLine("ad shown");
        }
    }
}

namespace UnityEngine.UI {
    public class Image : Behaviour {
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour {
        public string text = "";
    }

    public class Dropdown : Behaviour {
        public int value;
    }
}

namespace UnityEngine {
    public class CanvasGroup : Component {
        public float alpha = 1;
    }

    public class RectTransform : Component {
        public enum Edge { Left, Right, Top, Bottom }

        /// <summary>
        /// Unity moves and resizes the rect against the parent's edge, but this stub's empty body
        /// changes nothing.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) { }
    }
}
