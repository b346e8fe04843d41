// Stand-in for the Unity engine (UnityEngine): a plain host for the scripts in src/, not the
// engine. Objects with names, active state and parents, components, a frame loop that calls
// Awake/Start/Update and the application callbacks, coroutines, a simulated clock, PlayerPrefs
// kept in a file, Resources from a folder and Application paths. Only what src/ and the host
// example call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: the scene, the frame loop and its settings.</summary>
    public static class Engine
    {
        public static List<GameObject> lObjects = new List<GameObject>();
        static List<Behaviour> lBehaviours = new List<Behaviour>();
        static List<Coroutine> lCoroutines = new List<Coroutine>();
        public static List<Exception> lExceptions = new List<Exception>();
        public static List<string> lOpenedUrls = new List<string>();
        public static bool bQuit;
        public static bool bQuiet;
        public static float fFrameTime = 0.05f;
        public static string sResourcesPath = "Resources";
        public static int iMouseDown = -1;

        /// <summary>Empties the scene and the clock, and points the data folders at sDir.</summary>
        public static void Reset(string sDir)
        {
            lObjects.Clear(); lBehaviours.Clear(); lCoroutines.Clear(); lExceptions.Clear(); lOpenedUrls.Clear();
            bQuit = false; Time.time = 0;
            Screen.width = 1280; Screen.height = 720; Screen.safeArea = new Rect(0, 0, 1280, 720);
            Directory.CreateDirectory(sDir);
            Application.persistentDataPath = sDir;
            Application.dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app_Data");
            Directory.CreateDirectory(Application.dataPath);
            PlayerPrefs.Open(Path.Combine(sDir, "prefs.txt"));
            Application.ClearQuitHandlers();
        }

        internal static void Register(Behaviour b) { lBehaviours.Add(b); }

        static Dictionary<string, MethodInfo> dMethods = new Dictionary<string, MethodInfo>();

        static void Call(object o, string sMethod, params object[] args)
        {
            MethodInfo m;
            string sKey = o.GetType().FullName + "." + sMethod;
            if (!dMethods.TryGetValue(sKey, out m))
                dMethods[sKey] = m = o.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (null == m) return;
            try { m.Invoke(o, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        public static void Fail(Exception e)
        {
            lExceptions.Add(e);
            Debug.Log("Exception: " + e);
        }

        /// <summary>One frame: the clock moves on, then Awake, Start, Update and the coroutines.</summary>
        public static void Frame()
        {
            Time.time += fFrameTime;
            List<Behaviour> lNow = lBehaviours.ToList();
            foreach (Behaviour b in lNow.Where(b => !b.bAwake && b.gameObject.activeInHierarchy))
            {
                b.bAwake = true;
                Call(b, "Awake");
            }
            foreach (Behaviour b in lNow.Where(b => !b.bStarted && b.isActiveAndEnabled))
            {
                b.bStarted = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in lNow.Where(b => b.bStarted && b.isActiveAndEnabled))
                Call(b, "Update");
            bool bWeb = false;
            foreach (Coroutine c in lCoroutines.ToList())
            {
                // A coroutine is dropped once its owner is disabled or its object is inactive.
                // Unity stops coroutines only when the GameObject is deactivated or destroyed, not
                // when the behaviour's enabled flag is cleared.
                if (!c.owner.isActiveAndEnabled || !c.Step())
                    lCoroutines.Remove(c);
                else if (c.oWait is AsyncOperation)
                    bWeb = true;
            }
            iMouseDown = -1;
            // While a web request runs, the simulated clock keeps pace with the real one.
            if (bWeb) System.Threading.Thread.Sleep((int)(fFrameTime * 1000));
        }

        /// <summary>Runs frames for fSeconds of simulated time, or until the program quits.</summary>
        public static void Wait(float fSeconds)
        {
            float fEnd = Time.time + fSeconds;
            while (Time.time < fEnd && !bQuit) Frame();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            Coroutine c = new Coroutine(owner, e);
            if (c.Step()) lCoroutines.Add(c);
            return c;
        }

        /// <summary>The window gains or loses focus, as when the user switches away and back.</summary>
        public static void Focus(bool bFocus)
        {
            foreach (Behaviour b in lBehaviours.ToList().Where(b => b.isActiveAndEnabled))
            {
                Call(b, "OnApplicationPause", !bFocus);
                Call(b, "OnApplicationFocus", bFocus);
            }
        }

        public static void Shutdown()
        {
            foreach (Behaviour b in lBehaviours.ToList()) Call(b, "OnDestroy");
        }

        public static IEnumerable<Behaviour> Behaviours { get { return lBehaviours; } }
    }

    public class Object
    {
        public string name = "";

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only registered behaviours are searched, and inactive or disabled ones are included.
            // Unity's FindObjectOfType returns only active objects and covers every Object type.
            return Engine.Behaviours.OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> lComponents = new List<Component>();
        public Transform transform;
        bool bActive = true;

        public GameObject(string sName)
        {
            name = sName;
            transform = new RectTransform();
            transform.gameObject = this;
            lComponents.Add(transform);
            Engine.lObjects.Add(this);
        }

        public bool activeSelf { get { return bActive; } }

        public bool activeInHierarchy
        {
            get { return bActive && (null == transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Setting the flag calls no OnEnable or OnDisable here, unlike Unity, which calls them
        /// when an object's active state changes.
        /// </summary>
        public void SetActive(bool bValue) { bActive = bValue; }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            lComponents.Add(c);
            if (c is Behaviour) Engine.Register(c as Behaviour);
            return c;
        }

        public T GetComponent<T>() { return lComponents.OfType<T>().FirstOrDefault(); }

        /// <summary>Finds an active object by name, as the engine does.</summary>
        public static GameObject Find(string sName)
        {
            return Engine.lObjects.FirstOrDefault(g => g.name == sName && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public void SetParent(Transform t) { parent = t; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax = new Vector2(1, 1);
    }

    public class Behaviour : Component
    {
        internal bool bAwake, bStarted;
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && null != gameObject && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float fSeconds;
        public WaitForSeconds(float seconds) { fSeconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> fnDone = () => true;
        public bool isDone { get { return fnDone(); } }
    }

    /// <summary>A running coroutine: null waits a frame, WaitForSeconds the clock, an operation its end.</summary>
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        IEnumerator e;
        internal object oWait;
        float fWake;

        internal Coroutine(MonoBehaviour o, IEnumerator en) { owner = o; e = en; }

        internal bool Step()
        {
            if (oWait is WaitForSeconds && Time.time < fWake) return true;
            if (oWait is AsyncOperation && !((AsyncOperation)oWait).isDone) return true;
            try
            {
                if (!e.MoveNext()) return false;
            }
            catch (Exception ex)
            {
                Engine.Fail(ex);
                return false;
            }
            oWait = e.Current;
            if (oWait is WaitForSeconds) fWake = Time.time + ((WaitForSeconds)oWait).fSeconds;
            return true;
        }
    }

    public static class Time
    {
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            if (!Engine.bQuiet) Console.WriteLine(message);
        }
        public static void LogError(object message) { Log("Error: " + message); }
    }

    public static class Application
    {
        static List<Func<bool>> lQuitHandlers = new List<Func<bool>>();
        public static string persistentDataPath = ".";
        public static string dataPath = ".";
        /// <summary>
        /// A fixed value in this stub, unlike Unity, which reports the version set for the built
        /// player.
        /// </summary>
        public static string version = "3.4";

        public static event Func<bool> wantsToQuit
        {
            add { lQuitHandlers.Add(value); }
            remove { lQuitHandlers.Remove(value); }
        }

        internal static void ClearQuitHandlers() { lQuitHandlers.Clear(); }

        /// <summary>Quits unless a wantsToQuit handler refuses.</summary>
        public static void Quit()
        {
            foreach (Func<bool> f in lQuitHandlers.ToList())
                if (!f()) return;
            Debug.Log("Application.Quit");
            Engine.bQuit = true;
        }

        public static void CancelQuit() { }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            Engine.lOpenedUrls.Add(url);
        }
    }

    /// <summary>Key-value settings kept in one text file, one "key type value" line each.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> dValues = new Dictionary<string, string>();
        static string sFile;

        internal static void Open(string sPath)
        {
            sFile = sPath;
            dValues.Clear();
            if (!File.Exists(sPath)) return;
            foreach (string sLine in File.ReadAllLines(sPath))
            {
                string[] s = sLine.Split(new[] { '\t' }, 2);
                if (2 == s.Length) dValues[s[0]] = s[1].Replace("\\n", "\n").Replace("\\\\", "\\");
            }
        }

        static void Set(string key, string value)
        {
            dValues[key] = value;
            // Each Set call rewrites the whole file at once. Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            if (null != sFile)
                File.WriteAllLines(sFile, dValues.Select(p => p.Key + "\t" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
        }

        public static bool HasKey(string key) { return dValues.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int i;
            return dValues.ContainsKey(key) && int.TryParse(dValues[key], out i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return dValues.ContainsKey(key) ? dValues[key] : defaultValue;
        }
    }

    public class TextAsset : Object { public string text; }
    public class Texture : Object { }
    public class Sprite : Object { }

    /// <summary>Loads from the Resources folder: text files as TextAsset, images as Sprite.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string sDir = Path.GetDirectoryName(Path.Combine(Engine.sResourcesPath, path));
            if (!Directory.Exists(sDir)) return null;
            foreach (string sFile in Directory.GetFiles(sDir, Path.GetFileName(path) + ".*"))
            {
                Object o;
                if (sFile.EndsWith(".txt")) o = new TextAsset { text = File.ReadAllText(sFile) };
                else o = new Sprite();
                o.name = Path.GetFileNameWithoutExtension(sFile);
                if (systemTypeInstance.IsInstanceOfType(o)) return o;
            }
            return null;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static Rect safeArea = new Rect(0, 0, 1280, 720);
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) { return button == Engine.iMouseDown; }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer = "";
    }

    public static class Random
    {
        static System.Random rnd = new System.Random();
        public static int Range(int min, int max) { return rnd.Next(min, max); }
    }

    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float fx, float fy) { x = fx; y = fy; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float fx, float fy, float fz) { x = fx; y = fy; z = fz; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float fx, float fy, float fw, float fh) { x = fx; y = fy; width = fw; height = fh; }
        public Vector2 position { get { return new Vector2(x, y); } }
        public Vector2 size { get { return new Vector2(width, height); } }
        public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
        public static bool operator !=(Rect a, Rect b) { return !(a == b); }
        public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ width.GetHashCode(); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float fr, float fg, float fb, float fa) { r = fr; g = fg; b = fb; a = fa; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte br, byte bg, byte bb, byte ba) { r = br; g = bg; b = bb; a = ba; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent
    {
        List<UnityAction> l = new List<UnityAction>();
        public void AddListener(UnityAction a) { l.Add(a); }
        public void Invoke() { foreach (UnityAction a in l.ToList()) a(); }
    }

    public class UnityEvent<T>
    {
        List<UnityAction<T>> l = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> a) { l.Add(a); }
        public void Invoke(T arg) { foreach (UnityAction<T> a in l.ToList()) a(arg); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Present only so that the namespace exists; src/ calls nothing of it.</summary>
    public static class SceneManager { }
}
