// Stands in for the Unity engine: the player loop, scene loading and object lifecycle, driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host program's side of the engine. The host sets LoadScene (and LoadAsset if it supplies
    /// prefabs), calls Application.LoadLevel for the first scene, feeds input and calls Frame.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Creates the objects of the named scene. Application.LoadLevel calls it after destroying the
        /// objects not kept by DontDestroyOnLoad; the new objects get Awake / OnEnable after it returns.
        /// </summary>
        public static Action<string> LoadScene;

        /// <summary>
        /// Supplies an asset that has no file under Resources: (path, asked type; Object when untyped).
        /// Objects it creates are assets (outside the scene). Null gives a blank placeholder.
        /// </summary>
        public static Func<string, Type, Object> LoadAsset;

        /// <summary>The object under the pointer: Physics.Raycast hits it.</summary>
        public static Transform PointerTarget;

        /// <summary>The pointer position in screen pixels (Input.mousePosition).</summary>
        public static Vector3 MousePosition;

        /// <summary>Whether mouse button 0 is held (Input.GetMouseButton, Down and Up follow from it).</summary>
        public static bool MouseHeld;

        /// <summary>The keyboard last opened by TouchScreenKeyboard.Open; the host sets its text and done.</summary>
        public static TouchScreenKeyboard Keyboard;

        private static string resourcesRoot, prefsPath;

        /// <summary>
        /// The Resources folder: env IPET_RESOURCES, else the first 002_Networking/Resources found
        /// walking up from the program's folder.
        /// </summary>
        public static string ResourcesRoot
        {
            get { return resourcesRoot ?? (resourcesRoot = FindResources()); }
        }

        /// <summary>The PlayerPrefs file: env IPET_PREFS, else ipet-prefs.json in the temp folder.</summary>
        public static string PrefsPath
        {
            get { return prefsPath ?? (prefsPath = Environment.GetEnvironmentVariable("IPET_PREFS") ?? Path.Combine(Path.GetTempPath(), "ipet-prefs.json")); }
            set { prefsPath = value; PlayerPrefs.Reload(); }
        }

        /// <summary>Makes Input.GetKeyDown(key) true during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        /// <summary>
        /// Steps one frame of dt seconds: time, Start, Update, Invokes, coroutines, pending
        /// destroys, then a pending Application.LoadLevel.
        /// </summary>
        public static void Frame(float dt)
        {
            frameCount++;
            Time.Advance(dt);
            Input.Begin();
            foreach (var mb in Behaviours())
            {
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Only Update is called each frame; FixedUpdate, LateUpdate and OnGUI, which Unity
            // also calls, are never sent here.
            foreach (var mb in Behaviours())
            {
                if (mb.started && Running(mb))
                {
                    Call(mb, "Update");
                }
            }
            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.due > Time.time)
                {
                    continue;
                }
                invokes.Remove(invoke);
                if (Object.Alive(invoke.target))
                {
                    Call((MonoBehaviour)invoke.target, invoke.method);
                }
            }
            foreach (var co in coroutines.ToArray())
            {
                if (!Object.Alive(co.owner) || !co.owner.go.activeSelf)
                {
                    co.done = true;
                }
                if (!co.done && co.frame != frameCount && co.Ready)
                {
                    co.Step();
                }
            }
            coroutines.RemoveAll(co => co.done);
            foreach (var destroy in destroys.ToArray())
            {
                if (destroy.due > Time.time)
                {
                    continue;
                }
                destroys.Remove(destroy);
                DestroyNow(destroy.target);
            }
            if (pendingLevel != null)
            {
                LoadLevelNow();
            }
            Input.End();
        }

        /// <summary>Runs build with every GameObject it creates made an asset (a prefab outside the scene).</summary>
        public static T Asset<T>(Func<T> build)
        {
            assetDepth++;
            try
            {
                return build();
            }
            finally
            {
                assetDepth--;
            }
        }

        /// <summary>Sends OnApplicationPause(paused) to the scripts.</summary>
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        /// <summary>Sends OnApplicationQuit to the scripts and saves PlayerPrefs.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        internal sealed class Pending
        {
            internal readonly Object target;
            internal readonly string method;
            internal readonly float due;

            internal Pending(Object target, string method, float due)
            {
                this.target = target;
                this.method = method;
                this.due = due;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Pending> destroys = new List<Pending>();
        private static readonly List<GameObject> pending = new List<GameObject>();
        private static readonly List<string> levels = new List<string>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static int assetDepth, frameCount;
        internal static string pendingLevel;
        private static bool building;

        private static string FindResources()
        {
            var env = Environment.GetEnvironmentVariable("IPET_RESOURCES");
            if (!string.IsNullOrEmpty(env))
            {
                return env;
            }
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var path = Path.Combine(dir.FullName, "002_Networking", "Resources");
                if (Directory.Exists(path))
                {
                    return path;
                }
            }
            return null;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
            {
                foreach (var c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Only the script's own object's activeSelf is checked, so scripts on children of an
        /// inactive parent keep running, whereas Unity stops every script outside the active
        /// hierarchy.
        /// </summary>
        private static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabledSelf && mb.go.activeSelf; }

        private static void Broadcast(string message, object arg)
        {
            foreach (var mb in Behaviours())
            {
                if (!mb.destroyed && mb.awoken && mb.go.activeSelf)
                {
                    Call(mb, message, arg, arg != null);
                }
            }
        }

        internal static void LogException(Exception e) { Console.WriteLine("[exception] " + e); }

        /// <summary>Calls a script's method by name, as the engine sends messages; exceptions are logged.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var method = FindMethod(mb.GetType(), name, hasArg);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            var key = (type, name, hasArg);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    // When no parameterless overload exists, a one-parameter method is still
                    // chosen, so a message or Invoke without an argument calls it with null (the
                    // default for value types), whereas Unity reports that the method needs a
                    // parameter.
                    if (m.Name == name && count <= 1 && !m.IsGenericMethodDefinition && (found == null || count == (hasArg ? 1 : 0)))
                    {
                        found = m;
                    }
                }
            }
            return methods[key] = found;
        }

        /// <summary>Awake (first time) and OnEnable for the scripts of an active scene object.</summary>
        internal static void Awaken(GameObject go, bool reenable)
        {
            if (go.asset || go.destroyed || !go.activeSelf)
            {
                return;
            }
            if (building)
            {
                if (!pending.Contains(go))
                {
                    pending.Add(go);
                }
                return;
            }
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || !go.activeSelf)
                {
                    continue;
                }
                bool first = !mb.awoken;
                mb.awoken = true;
                if (first)
                {
                    Call(mb, "Awake");
                }
                if ((first || reenable) && mb.enabledSelf)
                {
                    Call(mb, "OnEnable");
                }
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value)
            {
                return;
            }
            go.activeSelf = value;
            if (value)
            {
                Awaken(go, true);
                return;
            }
            if (go.asset || go.destroyed)
            {
                return;
            }
            // Only this object's own scripts get OnDisable and lose their coroutines; in Unity the
            // scripts on its children do too.
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabledSelf)
                {
                    Call(mb, "OnDisable");
                }
            }
            foreach (var co in coroutines)
            {
                if (ReferenceEquals(co.owner.go, go))
                {
                    co.done = true;
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, name = name, done = routine == null };
            if (co.done)
            {
                return co;
            }
            co.stack.Push(routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!(obj is null))
            {
                destroys.Add(new Pending(obj, null, Time.time + t));
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var c in go.components.ToArray())
                {
                    Unhook(c);
                }
                go.destroyed = true;
                if (!(go.transform.parentTransform is null))
                {
                    go.transform.parentTransform.children.Remove(go.transform);
                }
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity also leaves it in place
                // but logs an error.
                if (c is Transform)
                {
                    return;
                }
                Unhook(c);
                c.go.components.Remove(c);
            }
            obj.destroyed = true;
        }

        private static void Unhook(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && !c.go.asset)
            {
                if (mb.enabledSelf && c.go.activeSelf)
                {
                    Call(mb, "OnDisable");
                }
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        private static void LoadLevelNow()
        {
            var name = pendingLevel;
            pendingLevel = null;
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parentTransform is null && !go.persistent)
                {
                    DestroyNow(go);
                }
            }
            Application.loadedLevelName = name;
            if (!levels.Contains(name))
            {
                levels.Add(name);
            }
            building = true;
            try
            {
                if (LoadScene != null)
                {
                    LoadScene(name);
                }
            }
            finally
            {
                building = false;
            }
            var built = pending.ToArray();
            pending.Clear();
            foreach (var go in built)
            {
                Awaken(go, false);
            }
            // The level number passed is the order in which scene names were first loaded here,
            // for example 0 for the first scene, not the build-settings index Unity passes.
            Broadcast("OnLevelWasLoaded", levels.IndexOf(name));
        }

        /// <summary>
        /// Clones a GameObject with its children and components: public and [SerializeField] fields
        /// of scripts (all fields of engine components) are copied, references inside the clone remapped.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            var source = original is Component ? ((Component)original).go : original as GameObject;
            if (source is null)
            {
                return original.CloneMembers();
            }
            var map = new Dictionary<Object, Object>();
            var made = new List<GameObject>();
            var clone = CloneTree(source, map, made);
            clone.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation;
            }
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            foreach (var go in made)
            {
                Awaken(go, false);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var clone = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            made.Add(clone);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                var childClone = CloneTree(child.gameObject, map, made);
                childClone.transform.parentTransform = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b)
            {
                ((Behaviour)copy).enabledSelf = b.enabledSelf;
            }
            for (var t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, public fields marked NonSerialized are copied as well, and
                    // values of types Unity does not serialize, such as dictionaries or plain
                    // class objects, are shared by reference with the source instead of being left
                    // fresh or deep-copied.
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType);
                    if (engine || serialized)
                    {
                        f.SetValue(copy, Remap(f.GetValue(source), map));
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o)
            {
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array && array.Rank == 1)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
