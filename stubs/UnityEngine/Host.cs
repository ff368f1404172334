// Stand-in for the game engine (UnityEngine): the player loop. Host does the engine's part for a test
// or the example: it runs frames (Start, FixedUpdate, mouse events, Update, LateUpdate, OnGUI, Invoke and
// coroutines, deferred destroys, level loads), sets the pointer and resets the whole state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Invocation
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public readonly float due;
            public Invocation(MonoBehaviour target, string method, float due) { this.target = target; this.method = method; this.due = due; }
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int levelToLoad = -1;
        static GameObject pressed;

        /// <summary>Every line the game printed, oldest first.</summary>
        public static readonly List<string> printed = new List<string>();

        /// <summary>Builds the objects of a scene after Application.LoadLevel has loaded it.</summary>
        public static Action<int> sceneBuilder;

        public static void Print(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            printed.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Forgets every object, timer, saved value and record, as a fresh start of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) MarkDestroyed(go);
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            toStart.Clear();
            toDestroy.Clear();
            printed.Clear();
            levelToLoad = -1;
            pressed = null;
            sceneBuilder = null;
            Time.Reset();
            Input.Reset();
            Screen.width = 640;
            Screen.height = 1136;
            Application.loadedLevel = 0;
            PlayerPrefs.DeleteAll();
            Resources.cache.Clear();
            GUI.Reset();
            AudioSource.played.Clear();
            WWW.requests.Clear();
            GA.GA_Design.events.Clear();
            U3DXT.iOS.Multipeer.MultipeerXT.started.Clear();
            GiftizBinding.missions = 0;
            FB.requests.Clear();
            Store.requests.Clear();
        }

        /// <summary>Sets where the pointer is (screen pixels, y up) and whether the button is held, for the next frame.</summary>
        public static void SetPointer(float x, float y, bool down)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = down && !Input.held;
            Input.up = !down && Input.held;
            Input.held = down;
        }

        /// <summary>Presses and releases at a screen point, a frame each.</summary>
        public static void Tap(float x, float y)
        {
            SetPointer(x, y, true);
            Frame();
            SetPointer(x, y, false);
            Frame();
        }

        /// <summary>Taps the middle of a rectangle drawn by OnGUI (GUI y runs down from the top).</summary>
        public static void Click(Rect guiRect)
        {
            Vector2 c = guiRect.center;
            Tap(c.x, Screen.height - c.y);
        }

        /// <summary>Adds a component with its fields set before Awake, as a scene loads it.</summary>
        public static T Add<T>(GameObject go, Action<T> fields) where T : Component
        {
            return (T)go.AddComponent(typeof(T), c => fields?.Invoke((T)c));
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            // Coroutines started during this frame take their next step in the next one.
            Routine[] waiting = routines.ToArray();
            while (toStart.Count > 0)
            {
                MonoBehaviour[] starting = toStart.ToArray();
                toStart.Clear();
                foreach (MonoBehaviour mb in starting)
                    if (!mb.destroyed) Call(mb, "Start", null);
            }
            Broadcast("FixedUpdate");
            // Only OnMouseDown and OnMouseUp are sent, from a single raycast in the frame the
            // button goes down. The engine also sends OnMouseEnter, OnMouseOver, OnMouseExit,
            // OnMouseDrag and OnMouseUpAsButton, but this stub never sends them.
            if (Input.down && Camera.main != null)
            {
                pressed = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
                pressed?.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            if (Input.up && pressed)
            {
                pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                pressed = null;
            }
            Broadcast("Update");
            Broadcast("LateUpdate");
            GUI.Reset();
            Broadcast("OnGUI");
            foreach (Invocation inv in invokes.Where(i => Time.time >= i.due).ToList())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method, null);
            }
            // Due Invoke calls and waiting coroutines run here, after OnGUI. In the engine, a
            // coroutine that yielded null resumes after Update and before LateUpdate, so code that
            // relies on that order can see other values in this stub.
            foreach (Routine r in waiting)
                if (routines.Contains(r) && Time.time >= r.resumeAt) Step(r);
            while (toDestroy.Count > 0)
            {
                Object[] dying = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in dying) DestroyNow(o);
            }
            if (levelToLoad >= 0) LoadNow();
            Time.Advance();
            Input.down = Input.up = false;
        }

        static void Broadcast(string method)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && !toStart.Contains(mb)) Call(mb, method, null);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a method by name, public or private, with the value when it takes one.</summary>
        internal static bool Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                object result = m.Invoke(target, args);
                // Only a Start that returns IEnumerator becomes a coroutine. In the engine, some
                // messages such as OnCollisionEnter can also be coroutines, but here the
                // IEnumerator they return is dropped without being run.
                if (result is IEnumerator routine && name == "Start") StartRoutine(target, routine);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                toStart.Add(mb);
                Call(mb, "Awake", null);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            if (r.owner.destroyed || !r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            // Any yielded value other than WaitForSeconds resumes in the next frame, whether it is
            // null or a Coroutine. The engine waits for a yielded Coroutine to finish before going
            // on, and this stub does not.
            r.resumeAt = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        internal static void QueueDestroy(Object o)
        {
            if ((object)o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) Call(mb, "OnDestroy", null);
                MarkDestroyed(go);
                go.transform.SetParentKeepLocal(null);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) Call(mb, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        internal static void LoadLevel(int level)
        {
            levelToLoad = level;
        }

        static void LoadNow()
        {
            int level = levelToLoad;
            levelToLoad = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            invokes.RemoveAll(i => i.target.destroyed);
            Application.loadedLevel = level;
            Print("Loaded level " + level);
            sceneBuilder?.Invoke(level);
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            // References inside the copied hierarchy point at the copies, as in the engine.
            foreach (Component c in copies.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object refd && copies.TryGetValue(refd, out Object mapped)) f.SetValue(c, mapped);
            foreach (Component c in copies.Values.OfType<Component>().ToList()) Awake(c);
            return original is GameObject ? copy : copies[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component cc = c.CloneFor(copy);
                    copy.components.Add(cc);
                    copies[c] = cc;
                }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copies).transform.SetParentKeepLocal(copy.transform);
            return copy;
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<T>().Where(c => !c.destroyed);
        }

        /// <summary>What the last OnGUI pass drew: texts, buttons and textures, in drawing order.</summary>
        public static IReadOnlyList<GUI.Drawn> Shown { get { return GUI.drawn; } }
    }
}
