// Stand-in for the Unity engine's services and built-in components: time, input, screen, logging,
// application, PlayerPrefs and the download cache (files in Host.DataFolder), Resources (files
// beside the game assembly), cameras, picking, renderers, materials, textures, animators, line
// renderers, rigidbodies and colliders. No rendering and no physics simulation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Host.FrameTime; } }
    }

    public enum KeyCode { None = 0, P = 112 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool mouseDown, mouseUp;
        internal static KeyCode keyDown;
        /// <summary>
        /// Only the left button (0) is reported here; Unity also reports the right and middle
        /// buttons, 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && keyDown == key; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, which gives the size of the actual
        /// window or display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        /// <summary>Host side: how many exceptions were logged since the host started.</summary>
        public static int ExceptionCount;
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception)
        {
            ExceptionCount++;
            Console.WriteLine("Exception: " + exception);
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) { Host.pendingLevel = index; }
        /// <summary>
        /// Only printed here; Unity opens the url in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
        public static void Quit() { Console.WriteLine("Application.Quit"); Host.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Host.DataFolder, "playerprefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
                return values;
            }
        }
        internal static void Reload() { values = null; }
        /// <summary>
        /// Each Set writes the whole file at once, while Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; File.WriteAllText(FilePath, JsonConvert.SerializeObject(values)); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && !(v is string) ? Convert.ToInt32(v) : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }
        public static void DeleteAll() { Values.Clear(); File.Delete(FilePath); }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
        internal static string Folder { get { return Path.Combine(Host.DataFolder, "cache"); } }
        public static bool CleanCache()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            return true;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            // Only the last part of the path is matched, so its folders are ignored, and any file
            // comes back as a TextAsset; Unity follows the full path under Resources and loads
            // other asset types too.
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, bytes = File.ReadAllBytes(file) };
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main
        {
            get { return Host.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 point)
        {
            float nx = point.x / Screen.width * 2 - 1, ny = point.y / Screen.height * 2 - 1;
            Vector3 local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            return new Vector3((local.x / (local.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (local.y / (local.z * TanHalf) + 1) / 2 * Screen.height, local.z);
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The default mask here is -1, every layer, while Unity's default skips the Ignore Raycast
        /// layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }
        /// <summary>Hits the nearest enabled collider, an axis-aligned box of its size times the object's scale.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (GameObject go in Host.scene.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).ToList())
                foreach (Collider c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    // The box ignores rotation, and a ray starting inside it hits at distance 0,
                    // unlike Unity, which uses the collider's real shape and misses a collider the
                    // ray starts in.
                    Vector3 center = c.transform.position, half = Vector3.Scale(c.transform.lossyScale, c.size) / 2;
                    float near = 0, far = maxDistance;
                    float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                    float[] lo = { center.x - Math.Abs(half.x), center.y - Math.Abs(half.y), center.z - Math.Abs(half.z) };
                    float[] hi = { center.x + Math.Abs(half.x), center.y + Math.Abs(half.y), center.z + Math.Abs(half.z) };
                    bool miss = false;
                    for (int axis = 0; axis < 3 && !miss; axis++)
                    {
                        if (Math.Abs(d[axis]) < 1e-9f) { miss = o[axis] < lo[axis] || o[axis] > hi[axis]; continue; }
                        float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                        miss = near > far;
                    }
                    if (!miss && near < hitInfo.distance)
                        hitInfo = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
                }
            return hitInfo.collider != null;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] bool instanced;
        /// <summary>This renderer's own copy of its shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    instanced = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, int> integers = new Dictionary<string, int>();
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
        public void SetInteger(string name, int value) { integers[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        /// <summary>Host side: how many times Play was called.</summary>
        public int playCount;
        /// <summary>
        /// Nothing plays: isPlaying stays true until Stop, unlike Unity, where it turns false when
        /// the clip ends.
        /// </summary>
        public bool Play() { isPlaying = true; playCount++; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public Vector3[] positions = new Vector3[0];
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
        /// <summary>Host side: the sums of the forces and torques added; nothing moves the body.</summary>
        public Vector3 addedForce, addedTorque;
        public void AddForce(Vector3 force) { addedForce = addedForce + force; }
        public void AddTorque(Vector3 torque) { addedTorque = addedTorque + torque; }
    }
}
