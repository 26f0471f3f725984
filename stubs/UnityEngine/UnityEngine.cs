// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here: only the members that the game's scripts
// call, and that the player (stubs/UnityPlayer) and the tests use, behaving as Unity does where a job rests on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies only this object's own components, unlike Unity, which also clones its children;
        /// the clone gets no parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var go = new GameObject(original.name + "(Clone)") { tag = original.tag };
            go.SetActive(original.activeSelf);
            go.components.Clear();
            foreach (var c in original.components)
                go.components.Add(c.CopyTo(go));
            return go;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(RectTransform));
            PlayerLoop.objects.Add(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public void SetActive(bool value) { activeSelf = value; }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also takes a path with slashes.
            return PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array in this stub, unlike Unity, which throws.
            return PlayerLoop.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        // Instantiate's copy: the same fields on the new object
        internal virtual Component CopyTo(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        /// <summary>
        /// World and local position are one field here: moving a parent does not move its children,
        /// unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public void SetParent(Transform p) { parent = p; }
        public void SetParent(Transform p, bool worldPositionStays) { parent = p; }

        internal override Component CopyTo(GameObject go)
        {
            var t = (Transform)base.CopyTo(go);
            t.parent = null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect = new Rect { width = 100, height = 100 };
    }

    public struct Rect
    {
        public float width, height;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // what the player's commands hold for the next frame
    public static class Input
    {
        public static List<KeyCode> keys = new List<KeyCode>();
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// A key counts as down only until the next frame clears it; Unity reports it while held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static bool hasQuit;
        /// <summary>
        /// Always Android in this stub.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void Quit() { Debug.Log("quit"); hasQuit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Finds an active object named Main Camera; Unity picks the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { var o = GameObject.Find("Main Camera"); return o == null ? null : o.GetComponent<Camera>(); } }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = new Vector3(position.x, position.y, 0), direction = Vector3.forward }; }
    }

    public class Collider : Component { }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Moved only by its velocity in PlayerLoop.Frame; no gravity or collisions act, unlike
        /// Unity's default body.
        /// </summary>
        public Vector2 velocity;
    }

    public static class Physics
    {
        // along z through the ray's origin: the first active collider whose unit box, scaled, holds that point
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            foreach (var o in PlayerLoop.objects.Where(o => o.activeInHierarchy))
            {
                var c = o.GetComponent<Collider>();
                var t = o.transform;
                // Takes the first match in scene order rather than the nearest hit, and ignores z
                // and the ray's direction.
                if (c != null && Math.Abs(ray.origin.x - t.position.x) <= Math.Abs(t.localScale.x) / 2
                    && Math.Abs(ray.origin.y - t.position.y) <= Math.Abs(t.localScale.y) / 2)
                {
                    hit.collider = c;
                    return true;
                }
            }
            return false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Coroutines here belong to no object: deactivating it does not stop them, as Unity
            // would.
            var c = new Coroutine { routine = routine };
            PlayerLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        public static void print(object message) { Debug.Log(message); }

        internal override Component CopyTo(GameObject go)
        {
            var b = (MonoBehaviour)base.CopyTo(go);
            b.awoken = b.started = false;
            return b;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal bool done;
        object waitingFor;
        int yieldFrame = -1;
        float until;

        // goes on to its next yield once what it waits for is over; never twice in one frame
        internal void Step()
        {
            if (done || yieldFrame == Time.frameCount || Time.time < until - 0.001f || (waitingFor is Coroutine && !((Coroutine)waitingFor).done))
                return;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                PlayerLoop.LogError(e);
            }
            if (done)
                return;
            waitingFor = routine.Current;
            yieldFrame = Time.frameCount;
            var wait = waitingFor as WaitForSeconds;
            until = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    // a real POST of the form; the answer is in before the coroutine that yields it goes on
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        public string text = "";
        public string error;

        public WWW(string url, WWWForm form)
        {
            try
            {
                // Blocks until the whole answer is in, whereas Unity's WWW loads in the
                // background.
                var answer = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                text = answer.Content.ReadAsStringAsync().Result;
                if (!answer.IsSuccessStatusCode)
                    error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    // Stand-in for the Android app that hosts the game: each call is printed, and what it returns is a new stand-in
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; this.args = args; }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
        public T GetStatic<T>(string fieldName) { return Returned<T>(fieldName); }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return Returned<T>(methodName);
        }

        static T Returned<T>(string member)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member) : default(T);
        }

        public override string ToString() { return className + "(" + string.Join(", ", args) + ")"; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    // the frames that Unity runs over the scene, driven by the player
    public static class PlayerLoop
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool sceneEnding;

        public static List<MonoBehaviour> Scripts()
        {
            return objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            // Awake waits for the next frame here, while Unity calls it as soon as an active
            // object is created or instantiated.
            foreach (var b in Scripts().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in Scripts().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // Runs each once a frame in this order; Unity runs FixedUpdate before Update, as often
            // as its fixed timestep needs.
            foreach (var message in new[] { "Update", "FixedUpdate", "LateUpdate" })
            {
                foreach (var b in Scripts().Where(b => b.enabled && b.started))
                    Send(b, message);
                if (message == "FixedUpdate")
                    foreach (var body in objects.SelectMany(o => o.components.OfType<Rigidbody2D>()))
                        body.transform.position = body.transform.position + (Vector3)body.velocity * deltaTime;
            }
            // Coroutines resume after LateUpdate here; Unity resumes those waiting on null or a
            // time right after Update.
            foreach (var c in coroutines.ToList())
                c.Step();
            coroutines.RemoveAll(c => c.done);
            Input.keys.Clear();
            Input.touches = new Touch[0];
            EndScene();
        }

        // a scene that SceneManager.LoadScene left ends here
        public static void EndScene()
        {
            if (sceneEnding)
                Clear();
        }

        public static void Clear()
        {
            sceneEnding = false;
            objects.Clear();
            coroutines.Clear();
        }

        public static void Send(MonoBehaviour b, string message)
        {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null)
                return;
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                LogError(e.InnerException);
            }
        }

        public static void LogError(Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Debug.Log("scene " + sceneName);
            // Only marks the scene to end: objects clear after the frame or command, and no named
            // scene is built.
            PlayerLoop.sceneEnding = true;
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }
    }
}
