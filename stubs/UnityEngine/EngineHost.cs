// Stand-in for the Unity engine: the player's part that no script does. Scenes are registered as
// builders and loaded here; frames run the scripts' messages in Unity's order; keys, the mouse
// button and UI clicks come in through this class. Nothing is rendered: the screen is what the UI
// components hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Raised by Reset, so that stand-ins holding static state can clear it.</summary>
        public static event Action Resetting;

        /// <summary>Seconds of real time that one frame lasts.</summary>
        public static float FrameSeconds = 1f / 30f;

        public static bool QuitRequested { get; internal set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool building;
        static int cloning;
        static string pendingLoad;
        internal static string loadedLevelName = string.Empty;
        internal static int loadedLevel = -1;

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        /// <summary>Every object of the loaded scenes, active or not (prefabs aside).</summary>
        public static IEnumerable<GameObject> Objects { get { return SceneObjects(); } }

        /// <summary>The first scene object with that name, active or not.</summary>
        public static GameObject Find(string name) { return SceneObjects().FirstOrDefault(go => go.name == name); }

        /// <summary>Takes a built object out of the scene to serve as a prefab for Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject member in Tree(go))
            {
                member.prefab = true;
                objects.Remove(member);
            }
            return go;
        }

        /// <summary>Destroys every object, as leaving play mode does, and clears the engine's state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects().Where(o => (object)o.transform.parent == null)) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            sceneOrder.Clear();
            touching.Clear();
            pendingLoad = null;
            loadedLevelName = string.Empty;
            loadedLevel = -1;
            QuitRequested = false;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.DeleteAll();
            AudioListener.pause = false;
            Application.ClearLogListeners();
            if (Resetting != null) Resetting();
        }

        /// <summary>Loads a scene at once, as opening it in the editor and pressing play would.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in SceneObjects().Where(o => (object)o.transform.parent == null && !o.kept)) DestroyNow(go);
            loadedLevelName = name;
            loadedLevel = sceneOrder.IndexOf(name);
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in SceneObjects()) Awaken(go);
            DestroyDue(true);
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnLevelWasLoaded", new object[] { loadedLevel });
        }

        internal static void LoadLevel(string name) { pendingLoad = name; }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        /// <summary>The left mouse button goes down in the next frame.</summary>
        public static void Tap() { Input.mousePressed = true; }

        /// <summary>
        /// Clicks the UI button on the index-th active object of that name: its onClick listeners and
        /// the IPointerClickHandler scripts on it. A button that is not interactable, or under a
        /// CanvasGroup that blocks no raycasts, takes no click.
        /// </summary>
        public static bool Click(string name, int index = 1)
        {
            StartPending();
            GameObject go = SceneObjects().Where(o => o.name == name && o.activeInHierarchy).Skip(index - 1).FirstOrDefault();
            if (go == null) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && (!group.blocksRaycasts || !group.interactable)) return false;
            }
            Button button = go.GetComponent<Button>();
            if (button != null && (!button.interactable || !button.enabled)) return false;
            if (button != null) button.onClick.Invoke();
            foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(new PointerEventData());
            return button != null || go.GetComponents<IPointerClickHandler>().Length > 0;
        }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += FrameSeconds) Step();
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>One frame: FixedUpdate and physics, Start, Update, coroutines and Invoke, LateUpdate, OnGUI, end of frame.</summary>
        public static void Step()
        {
            Time.Advance(FrameSeconds);
            Input.BeginFrame();
            // FixedUpdate and the physics step run once per frame here; Unity runs them at a fixed
            // timestep, zero or several times in a frame.
            if (Time.timeScale > 0f)
            {
                Send("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            StartPending();
            Send("Update");
            foreach (MonoBehaviour mb in Live())
            {
                foreach (var due in mb.invokes.Where(i => i.Value <= Time.time).ToArray())
                {
                    mb.invokes.Remove(due);
                    Call(mb, due.Key, null);
                }
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (!co.done && !co.endOfFrame && Time.frameCount >= co.minFrame && Time.time >= co.resumeAt && (co.waitFor == null || co.waitFor.done))
                        Resume(co);
            }
            Send("LateUpdate");
            // OnGUI runs once per frame here; Unity calls it once for each GUI event, so at least
            // for layout and repaint in every frame.
            Send("OnGUI");
            foreach (MonoBehaviour mb in Live())
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (co.endOfFrame && !co.done) Resume(co);
            foreach (MonoBehaviour mb in Live()) mb.coroutines.RemoveAll(co => co.done);
            DestroyDue(false);
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadScene(name);
            }
        }

        /// <summary>Start, before a script's first Update or the first input it can receive.</summary>
        static void StartPending()
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started || !Alive(mb) || !mb.enabled) continue;
                mb.started = true;
                Call(mb, "Start", null);
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (Alive(mb) && mb.enabled && mb.started) Call(mb, message, null);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

        static MonoBehaviour[] Live()
        {
            return SceneObjects().Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>().Where(mb => mb.awoken)).ToArray();
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject member in Tree(child.gameObject)) yield return member;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (!building && cloning == 0 && !c.gameObject.prefab && c.gameObject.activeInHierarchy && c is MonoBehaviour mb)
                Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && Alive(mb)) Call(mb, "OnEnable", null);
        }

        static void Awaken(GameObject go)
        {
            if (go.prefab || go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building || cloning > 0 || go.prefab) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (nowActive && !mb.awoken) Wake(mb);
                else if (mb.awoken && mb.enabled) Call(mb, nowActive ? "OnEnable" : "OnDisable", null);
                if (!nowActive) mb.StopAllCoroutines();
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, t <= 0f ? float.MinValue : Time.time + t));
        }

        static void DestroyDue(bool immediateOnly)
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Value == float.MinValue || (!immediateOnly && entry.Value <= Time.time))
                {
                    destroyQueue.Remove(entry);
                    if (!entry.Key.destroyed) DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if ((object)go == null)
            {
                var c = (Component)obj;
                // A Transform is skipped silently here; Unity also refuses to destroy it, but logs
                // an error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                    Call(mb, "OnDestroy", null);
                    mb.StopAllCoroutines();
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject[] tree = Tree(go).ToArray();
            foreach (GameObject member in tree)
                foreach (MonoBehaviour mb in member.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray())
                {
                    if (mb.enabled && member.activeInHierarchy) Call(mb, "OnDisable", null);
                    Call(mb, "OnDestroy", null);
                    mb.StopAllCoroutines();
                }
            foreach (GameObject member in tree)
            {
                member.destroyed = true;
                foreach (Component c in member.components) c.destroyed = true;
                objects.Remove(member);
            }
            if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        /// <summary>
        /// Calls a message by name, private ones too, as Unity does. Returns whether the script has
        /// it; an exception in it is logged and the frame goes on. An IEnumerator result is started
        /// as a coroutine.
        /// </summary>
        internal static bool Call(MonoBehaviour mb, string name, object[] args)
        {
            if (mb.destroyed) return false;
            int count = args == null ? 0 : args.Length;
            string key = mb.GetType().FullName + "." + name + "/" + count;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = mb.GetType(); method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && (m.GetParameters().Length == count || m.GetParameters().Length == 0))
                        .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                methods[key] = method;
            }
            if (method == null) return false;
            try
            {
                object result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void Resume(Coroutine co)
        {
            co.endOfFrame = false;
            co.waitFor = null;
            co.resumeAt = 0f;
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator routine = co.stack.Peek();
                bool moved;
                try { moved = routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = routine.Current;
                co.minFrame = Time.frameCount + 1;
                if (current is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
                else if (current is WaitForEndOfFrame) co.endOfFrame = true;
                else if (current is Coroutine inner) co.waitFor = inner;
                else if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                return;
            }
            co.done = true;
        }

        /// <summary>
        /// Unity's serializer leaves no serialized field null: "" for strings, empty lists and
        /// arrays, a new instance of a [Serializable] class.
        /// </summary>
        internal static void SerializerDefaults(object target, int depth = 0)
        {
            // Nesting stops after depth 5 here, while Unity's serializer allows a depth of 10.
            if (depth > 5 || target.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo field in Fields(target.GetType()).Where(Serialized))
            {
                if (field.GetValue(target) != null) continue;
                Type type = field.FieldType;
                object value = null;
                if (type == typeof(string)) value = string.Empty;
                else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(type);
                else if (type.IsClass && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
                         && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = Activator.CreateInstance(type);
                    SerializerDefaults(value, depth + 1);
                }
                if (value != null) field.SetValue(target, value);
            }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                   && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        /// <summary>
        /// Instantiate: clones the GameObject with its children and components, copying serialized
        /// field values (every field of the engine's own components) and pointing references into
        /// the original's hierarchy, lists and arrays too, at the matching clones.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            cloning++;
            GameObject root;
            try
            {
                root = CloneTree(source, null, map);
                foreach (var pair in map.ToArray())
                {
                    if (!(pair.Key is Component from) || from is Transform) continue;
                    var to = (Component)pair.Value;
                    bool engine = from.GetType().Assembly == typeof(Object).Assembly;
                    foreach (FieldInfo field in Fields(from.GetType()))
                        if (engine || Serialized(field)) field.SetValue(to, Remap(field.GetValue(from), map, 0));
                    if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
                }
            }
            finally { cloning--; }
            root.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            if (!building)
                foreach (GameObject go in Tree(root).ToArray()) Awaken(go);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, source.transform.GetType());
            go.tag = source.tag;
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            if (value is Delegate d)
                return d.Target != null && map.TryGetValue(d.Target, out mapped) ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map, depth), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(Remap(item, map, depth));
                return copy;
            }
            if (value is IDictionary dictionary)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in dictionary) copy[entry.Key] = Remap(entry.Value, map, depth);
                return copy;
            }
            if (type.IsValueType || depth > 6) return value;
            if (!type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(Object).Assembly) return value;
            object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(clone, Remap(field.GetValue(value), map, depth + 1));
            return clone;
        }

        /// <summary>Trigger messages for overlapping colliders, as the physics step sends them.</summary>
        internal static void Triggers(Collider[] colliders)
        {
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // No Rigidbody is needed on either collider in this stub, unlike Unity, which
                    // sends trigger messages only when at least one of the pair has one.
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var pair in now)
                Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToArray())
                Touch(pair, "OnTriggerExit");
            touching = now;
        }

        static void Touch((Collider, Collider) pair, string message)
        {
            // Messages go only to the scripts on each collider's own object; Unity also sends them
            // to the object holding the attached Rigidbody.
            foreach (MonoBehaviour mb in pair.Item1.GetComponents<MonoBehaviour>()) if (Alive(mb)) Call(mb, message, new object[] { pair.Item2 });
            foreach (MonoBehaviour mb in pair.Item2.GetComponents<MonoBehaviour>()) if (Alive(mb)) Call(mb, message, new object[] { pair.Item1 });
        }
    }
}
