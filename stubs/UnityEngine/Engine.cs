// Stand-in for the Unity engine's player loop: the one static world of objects, the messages
// Unity sends them (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnLevelWasLoaded,
// OnApplicationPause), coroutines, Invoke, scene loading and the host's frames and input.
// The host (example/) registers scene builders, boots a scene and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> _Objects = new List<GameObject>();
        static readonly List<Coroutine> _Coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, float time, int frame)> _Invokes = new List<(MonoBehaviour, string, float, int)>();
        static readonly List<(Object target, float time)> _TimedDestroys = new List<(Object, float)>();
        static readonly Dictionary<string, (int index, Action build)> _Scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _Messages = new Dictionary<(Type, string, int), MethodInfo>();
        static int _Building;
        static string _PendingScene;
        static bool _LevelJustLoaded;

        /// <summary>Exceptions thrown inside the scripts' messages; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Where Debug.Log writes.</summary>
        public static TextWriter Log = Console.Error;
        public static string PrefsFile;
        public static bool QuitRequested;
        public static int FrameCount;
        public static SystemLanguage SystemLanguage = SystemLanguage.English;

        public static void RegisterScene(string name, int buildIndex, Action build) { _Scenes[name] = (buildIndex, build); }

        /// <summary>Empties the world: every object, coroutine, Invoke and setting.</summary>
        public static void Reset()
        {
            DestroyAll(_Objects.Where(go => go.transform.parent == null).ToList());
            _Objects.Clear();
            _Coroutines.Clear();
            _Invokes.Clear();
            _TimedDestroys.Clear();
            _PendingScene = null;
            Exceptions.Clear();
            QuitRequested = false;
            FrameCount = 0;
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0f;
            PlayerPrefs.Clear();
            PrefsFile = null;
            Input.Release();
            Social.Active = null;
            AudioListener.volume = 1f;
        }

        /// <summary>Reads the saved PlayerPrefs and loads the first scene, which gets no OnLevelWasLoaded.</summary>
        public static void Boot(string prefsFile, string firstScene)
        {
            PrefsFile = prefsFile;
            PlayerPrefs.Load();
            LoadScene(firstScene, false);
        }

        public static void LoadLevel(string name)
        {
            if (!_Scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build.");
            _PendingScene = name;
        }

        public static string LoadedLevelName { get; private set; } = "";

        /// <summary>One frame of game time: a pending scene load, Start, Update, coroutines, Invokes, timed destroys.</summary>
        public static void Frame(float deltaTime)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            if (_PendingScene != null)
            {
                string name = _PendingScene;
                _PendingScene = null;
                LoadScene(name, true);
            }
            if (_LevelJustLoaded) _LevelJustLoaded = false;
            else Time.timeSinceLevelLoad += deltaTime;

            foreach (Behaviour b in LiveBehaviours().Where(b => !b.started).ToList())
            {
                if (!b.live || b.started) continue;
                b.started = true;
                Send(b, "Start");
            }
            // Update is the only per-frame message sent. This loop sends no FixedUpdate or
            // LateUpdate, which Unity does, so scripts that rely on them never run that code here.
            foreach (Behaviour b in LiveBehaviours().ToList())
            {
                if (b.live && b.started) Send(b, "Update");
            }
            foreach (Coroutine c in _Coroutines.ToList())
            {
                if (!c.done && c.steppedFrame < FrameCount && Time.time >= c.waitUntil) Step(c);
            }
            _Coroutines.RemoveAll(c => c.done);
            foreach (var call in _Invokes.Where(i => i.frame < FrameCount && Time.time >= i.time).ToList())
            {
                _Invokes.Remove(call);
                if (call.target == null) continue;
                MethodInfo m = FindMessage(call.target.GetType(), call.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
                else Call(call.target, m);
            }
            foreach (var d in _TimedDestroys.Where(d => Time.time >= d.time).ToList())
            {
                _TimedDestroys.Remove(d);
                DestroyNow(d.target);
            }
            Input.EndFrame();
        }

        /// <summary>Sends OnApplicationPause to every live script, as a phone does when the game leaves or comes back.</summary>
        public static void Pause(bool pause)
        {
            foreach (Behaviour b in LiveBehaviours().ToList()) Send(b, "OnApplicationPause", pause);
        }

        /// <summary>The scene's objects, roots in order and each followed by its children.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject root in _Objects.Where(go => go.transform.parent == null).ToList())
                foreach (GameObject go in Tree(root)) yield return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        /// <summary>A prefab: an object kept out of the scene, to be instantiated.</summary>
        public static GameObject Asset(GameObject go)
        {
            foreach (GameObject g in Tree(go)) _Objects.Remove(g);
            go.asset = true;
            return go;
        }

        internal static void Register(GameObject go) { if (!go.asset) _Objects.Add(go); }

        internal static IEnumerable<Object> Find(Type type)
        {
            if (type == typeof(GameObject)) return Objects().Where(go => go.activeInHierarchy);
            return Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType);
        }

        static IEnumerable<Behaviour> LiveBehaviours()
        {
            return Objects().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<Behaviour>().Where(b => b.live);
        }

        static void LoadScene(string name, bool sendLoaded)
        {
            DestroyAll(_Objects.Where(go => go.transform.parent == null && !go.keep).ToList());
            var scene = _Scenes[name];
            LoadedLevelName = name;
            Time.timeSinceLevelLoad = 0f;
            _LevelJustLoaded = true;
            _Building++;
            try { scene.build(); }
            finally { _Building--; }
            foreach (GameObject go in _Objects.Where(go => go.transform.parent == null).ToList()) Refresh(go);
            if (sendLoaded)
            {
                foreach (Behaviour b in LiveBehaviours().ToList()) Send(b, "OnLevelWasLoaded", scene.index);
            }
        }

        // ---- activation and messages ----

        internal static void Refresh(GameObject go)
        {
            foreach (GameObject g in Tree(go).ToList())
                foreach (Component c in g.components.ToList()) Refresh(c);
        }

        internal static void Refresh(Component c)
        {
            if (_Building > 0 || c.destroyed || !(c is Behaviour b)) return;
            bool inScene = b.gameObject.activeInHierarchy;
            if (inScene && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool live = inScene && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
            if (live && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!live && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            if (_Messages.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            _Messages[(type, name, argCount)] = found;
            return found;
        }

        static void Send(Behaviour b, string message, params object[] args)
        {
            if (!(b is MonoBehaviour)) return;
            MethodInfo m = FindMessage(b.GetType(), message, args.Length);
            if (m != null) Call(b, m, args);
        }

        /// <summary>Calls a script's method; an exception is logged, as Unity does, and the frame goes on.</summary>
        public static object Call(object target, MethodInfo method, params object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // ---- destroying ----

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // A Transform passed in is skipped without any message, while Unity logs an error that
            // a Transform cannot be destroyed.
            if (obj is GameObject go) DestroyAll(new List<GameObject> { go });
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
                Finish(c);
                c.gameObject.components.Remove(c);
            }
        }

        internal static void DestroyLater(Object obj, float t) { _TimedDestroys.Add((obj, Time.time + t)); }

        // Every live script gets OnDisable before any object is marked destroyed.
        static void DestroyAll(List<GameObject> roots)
        {
            List<GameObject> all = roots.Where(r => !r.destroyed).SelectMany(Tree).ToList();
            foreach (Behaviour b in all.SelectMany(g => g.components).OfType<Behaviour>().ToList())
            {
                if (!b.live) continue;
                b.live = false;
                Send(b, "OnDisable");
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToList()) Finish(c);
                g.destroyed = true;
                _Objects.Remove(g);
            }
            foreach (GameObject r in roots)
            {
                if (r.transform._Parent != null) r.transform._Parent.children.Remove(r.transform);
            }
        }

        static void Finish(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
            c.destroyed = true;
        }

        // ---- instantiating ----

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            _Building++;
            try
            {
                copy = CloneTree(original, null, map);
                foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            }
            finally { _Building--; }
            Refresh(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            map[original] = copy;
            copy.active = original.active;
            if (original.transform is RectTransform) copy.AddComponent<RectTransform>();
            copy.transform.CopyValues(original.transform);
            map[original.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform._Parent = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in original.components.Skip(1))
            {
                Component cc = copy.AddComponent(c.GetType());
                map[c] = cc;
                CopySerialized(c, cc);
            }
            foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) yield return f;
                }
            }
        }

        static void CopySerialized(Component from, Component to)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            // Each field that SerializedFields yields is copied by reference, whatever its type. A
            // List, array or plain class object is therefore shared between the original and the
            // copy; Remap later swaps in clones only for arrays of Objects. Types Unity would not
            // serialize, such as a Dictionary, are copied too. Unity deep-copies what it
            // serializes and leaves the rest at the new object's initial value.
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, f.GetValue(from));
        }

        // References inside the copied hierarchy point at the copies, as Unity's Instantiate does.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            if (c is Transform) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                object value = f.GetValue(c);
                if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    Array copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                    }
                    f.SetValue(c, copy);
                }
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            _Coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.steppedFrame = FrameCount;
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return;
            }
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                // Anything else yielded, including null or the Coroutine that StartCoroutine
                // returns, resumes on the next frame. Unity waits for a yielded Coroutine to
                // finish, so here a routine that waits on another goes on before that one is done.
                c.waitUntil = yielded is WaitForSeconds w ? Time.time + w.seconds : 0f;
                return;
            }
            c.done = true;
        }

        internal static void Invoke(MonoBehaviour target, string method, float time)
        {
            _Invokes.Add((target, method, Time.time + time, FrameCount));
        }
    }
}
