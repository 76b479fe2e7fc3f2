// Stand-in of the Unity player loop, input, saved settings and scenes: not Unity, only what the scripts
// call, plus Host, the few calls by which the example plays the host's part.
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The build list: scene names by index, each with the builder that makes its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new();
        internal static readonly List<GameObject> objects = new();
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static int scene = -1;
        static int? pending;
        static bool inFrame;
        static long frames;
        static double Now => frames * 0.02;
        static readonly List<(Object owner, double due, float rate, Action act)> timers = new();
        internal static readonly HashSet<KeyCode> keys = new();
        internal static readonly Dictionary<string, float> axes = new();
        static GameObject pressed;

        public static void Press(KeyCode key) => keys.Add(key);

        public static void Click(GameObject target)
        {
            pressed = target;
            keys.Add(KeyCode.Mouse0);
        }

        public static void SetAxis(string name, float value) => axes[name] = value;

        /// <summary>One frame of 0.02 s: FixedUpdate, OnMouseDown on the pressed object, Update, then the
        /// timers that are due. A scene loaded during the frame replaces this one when it ends.</summary>
        public static void Frame()
        {
            inFrame = true;
            Step("FixedUpdate");
            if (pressed && pressed.components.Exists(c => c is BoxCollider or BoxCollider2D && ((Behaviour)c).enabled))
                foreach (var b in Live(new[] { pressed })) Send(b, "OnMouseDown");
            Step("Update");
            frames++;
            foreach (var t in timers.Where(t => t.due <= Now + 1e-6).ToList())
            {
                timers.Remove(t);
                if (!t.owner) continue;
                t.act();
                if (t.rate > 0) timers.Add((t.owner, t.due + t.rate, t.rate, t.act));
            }
            keys.Clear();
            pressed = null;
            inFrame = false;
            if (pending != null) Apply();
        }

        internal static void Load(int index, string asked)
        {
            if (index < 0 || index >= Scenes.Count)
            {
                Console.WriteLine($"Scene '{asked}' couldn't be loaded: it is not in the build list");
                return;
            }
            pending = index;
            // Outside a frame the stub swaps scenes at once, whereas Unity completes a LoadScene
            // in the next frame.
            if (!inFrame) Apply();
        }

        static void Apply()
        {
            foreach (var g in objects.ToList()) g.Remove();
            timers.Clear();
            scene = pending.Value;
            pending = null;
            Scenes[scene].build();
            Wake(objects);
            // Start is sent to every live script right at load, not just before its first Update
            // as in Unity.
            foreach (var b in Live(objects)) Begin(b);
        }

        internal static void Later(Object owner, float delay, float rate, Action act) => timers.Add((owner, Now + delay, rate, act));

        internal static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(t => Tree(t.gameObject)).Prepend(g);

        static IEnumerable<MonoBehaviour> Live(IEnumerable<GameObject> these) => these.ToList()
            .Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b && b.enabled);

        internal static void Wake(IEnumerable<GameObject> these)
        {
            foreach (var b in Live(these)) Ready(b);
        }

        static void Ready(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            Send(b, "OnEnable");
        }

        static void Begin(MonoBehaviour b)
        {
            Ready(b);
            if (b.started) return;
            b.started = true;
            Send(b, "Start");
        }

        static void Step(string message)
        {
            foreach (var b in Live(objects))
            {
                Begin(b);
                Send(b, message);
            }
        }

        internal static void Send(MonoBehaviour b, string message) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 here, whereas Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { Escape, Mouse0 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> saved = new();

        public static int GetInt(string key, int defaultValue = 0) => saved.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.Load(Host.Scenes.FindIndex(s => s.name == sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex, sceneBuildIndex.ToString());
        public static Scene GetActiveScene() => new() { buildIndex = Host.scene };
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Host.axes.GetValueOrDefault(name);
    }
}
