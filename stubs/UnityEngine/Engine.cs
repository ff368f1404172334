// Stand-in for the game engine (UnityEngine): time, input, screen, levels, saved preferences, the
// camera ray and raycasts against box colliders, bodies and collisions as plain data, particles,
// sound and animation (recorded, not played), texts, and art as blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds times timeScale in this stub; in Unity, deltaTime
        /// is the measured time of the last frame.
        /// </summary>
        const float frameTime = 0.02f;
        static double elapsed;
        public static float timeScale = 1f;
        public static float deltaTime { get { return frameTime * timeScale; } }
        public static float time { get { return (float)elapsed; } }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            elapsed += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            elapsed = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Input
    {
        internal static bool down, up, held;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }

        internal static void Reset()
        {
            down = up = held = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1136;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>Unloads every object not kept with DontDestroyOnLoad at the end of this frame, then loads the level.</summary>
        public static void LoadLevel(int index) { Host.LoadLevel(index); }
    }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        /// <summary>
        /// Save writes nothing here, so values last only while the process runs; Unity's
        /// PlayerPrefs.Save writes them to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The score server is not rebuilt: a request prints and keeps its URL and completes at once with no error.</summary>
    public sealed class WWW
    {
        public static readonly List<string> requests = new List<string>();
        /// <summary>
        /// error is always null and the URL is never fetched, unlike Unity's WWW, which downloads
        /// it and reports failures in error.
        /// </summary>
        public string error { get { return null; } }

        public WWW(string url)
        {
            requests.Add(url);
            Host.Print("WWW " + url);
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }

        /// <summary>An orthographic camera: one world unit a pixel, the middle of the screen at the camera.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            // This ignores the camera's projection and size, which Unity's ScreenPointToRay
            // applies.
            return new Ray(new Vector3(c.x + p.x - Screen.width / 2f, c.y + p.y - Screen.height / 2f, c.z), Vector3.forward);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray) { return Raycast(ray.origin, ray.direction, out RaycastHit hit); }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit); }

        /// <summary>The nearest box collider on the ray, the transform's scale applied.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float best = float.MaxValue;
            // Only live BoxColliders are tested, with no distance limit or layer mask; Unity's
            // Raycast checks every collider type.
            foreach (BoxCollider box in Host.Live<BoxCollider>())
            {
                Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
                Vector3 c = box.transform.position;
                float near = 0f, far = float.MaxValue;
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
                float[] lo = { c.x - Math.Abs(half.x), c.y - Math.Abs(half.y), c.z - Math.Abs(half.z) };
                float[] hi = { c.x + Math.Abs(half.x), c.y + Math.Abs(half.y), c.z + Math.Abs(half.z) };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hit = new RaycastHit { collider = box, point = origin + direction * near, distance = near };
                }
            }
            return best < float.MaxValue;
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float angularDrag = 0.05f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
        /// <summary>The other body's collider at this contact.</summary>
        public Collider2D collider;
        public ContactPoint2D(Vector2 normal) { this.normal = normal; }
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Vector2 relativeVelocity;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        public bool isPlaying;
        public void Emit(int count) { emitted += count; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause(bool withChildren) { isPlaying = false; }
    }

    public class ParticleEmitter : Component
    {
        public int emitted;
        public void Emit(int count) { emitted += count; }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: each play is kept in played as the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// isPlaying stays true until Stop is called, whereas Unity clears it when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { Record(clip); isPlaying = true; }
        /// <summary>
        /// The delay is ignored and the clip counts as playing at once, while Unity starts it after
        /// delay seconds.
        /// </summary>
        public void PlayDelayed(float delay) { Record(clip); isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { Record(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Record(clip); }
        static void Record(AudioClip clip) { played.Add(clip == null ? "none" : clip.name); }
    }

    /// <summary>Animates nothing: each clip played is kept in played.</summary>
    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>();
        /// <summary>
        /// This always reports success, where Unity's Animation.Play returns false for a clip it
        /// does not have.
        /// </summary>
        public bool Play(string animationName)
        {
            played.Add(animationName);
            return true;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture { }

    public class Font : Object { }
}
