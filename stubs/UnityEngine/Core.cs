// Stand-in for the Unity engine's object model: objects, components, their lifecycle, the frame
// loop, Instantiate's cloning and the serializer's defaults. Host is the test host's part, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        /// <summary>
        /// Unity compares two non-null references by instance ID, so two distinct destroyed objects
        /// differ there; this stub treats any two objects that are both dead or null as equal. A
        /// destroyed object equals null in both.
        /// </summary>
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static void Destroy(Object obj, float t = 0) { if (obj) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void DontDestroyOnLoad(Object target)
        {
            // Unity ignores this call, with a warning, for an object that is not a root; this stub
            // keeps the object's root, with everything under it.
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            g.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.live).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, isPrefab, keep;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            foreach (Type t in types.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool live { get { return !transform.root.gameObject.isPrefab && !destroyed && activeInHierarchy; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.FillDefaults(c);
            if (live)
                Engine.Wake(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T); }

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            bool was = live;
            active = value;
            if (was != live)
                Engine.Propagate(this, live);
        }
        /// <summary>
        /// Unity also accepts a hierarchy path such as "Parent/Child"; this stub matches only an
        /// object's own name, so a path finds nothing.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.live); }

        public void SendMessage(string methodName) { Send(methodName, null, false); }
        public void SendMessage(string methodName, object value) { Send(methodName, value, true); }
        /// <summary>
        /// Unity skips inactive objects, and under its default options it logs an error when no
        /// component has the method; this stub also sends to inactive objects and stays silent when
        /// nothing receives.
        /// </summary>
        void Send(string methodName, object value, bool hasValue)
        {
            foreach (Component c in components.ToArray())
                Engine.Call(c, methodName, value, hasValue);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled)
                    return;
                _enabled = value;
                if (awoken && gameObject.live)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Time.time + time }); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
    }

    /// <summary>The test host's part, not Unity's: it runs frames, holds assets and scenes, and resets all.</summary>
    public static class Host
    {
        public static event Action OnReset;
        public static float frameTime = 0.02f;
        public static List<string> log = new List<string>();
        public static Action<string> print;

        public static void Frame() { Engine.Frame(); }
        /// <summary>Runs frames for some seconds; afterFrame, if given, follows each.</summary>
        public static void Run(float seconds, Action afterFrame = null)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / frameTime); i++)
            {
                Frame();
                if (afterFrame != null)
                    afterFrame();
            }
        }
        /// <summary>An asset under a Resources path. A GameObject leaves the scene as a prefab: register it
        /// before its components are added, so that none of them wakes.</summary>
        public static void Register(string path, Object asset)
        {
            GameObject prefab = asset as GameObject;
            if (prefab != null)
                Engine.MakePrefab(prefab);
            Engine.assets[path] = asset;
        }
        public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
        public static void NameLayer(int layer, string name) { Engine.layers[layer] = name; }
        public static void Reset()
        {
            foreach (GameObject g in Engine.objects.ToArray())
                Engine.Kill(g, false);
            Engine.objects.Clear();
            Engine.assets.Clear();
            Engine.scenes.Clear();
            Engine.layers.Clear();
            Engine.invokes.Clear();
            Engine.destroys.Clear();
            Engine.nextScene = null;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Application.loadedLevelName = "";
            log.Clear();
            if (OnReset != null)
                OnReset();
        }
    }

    static class Engine
    {
        internal class Pending { public MonoBehaviour target; public string method; public float due; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<int, string> layers = new Dictionary<int, string>();
        internal static string nextScene;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Call(object target, string name, object value, bool hasValue)
        {
            string key = target.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null)
                return;
            // Unity logs an exception from a message method and goes on with the next one; this
            // stub rethrows it out of the whole frame or call.
            try
            {
                // Unity runs a Start or other message that returns IEnumerator as a coroutine;
                // here the method is only called, so an iterator body never runs.
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { hasValue ? value : null });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            return objects.Where(g => g.live).SelectMany(g => g.components).OfType<Behaviour>()
                .Where(b => b.awoken && b.enabled).ToArray();
        }

        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken)
            {
                if (b != null && b.enabled)
                    Call(b, "OnEnable", null, false);
                return;
            }
            b.awoken = true;
            Call(b, "Awake", null, false);
            if (b.enabled && !c.destroyed)
                Call(b, "OnEnable", null, false);
        }

        internal static void Propagate(GameObject g, bool on)
        {
            if (!g.active)
                return;
            foreach (Component c in g.components.ToArray())
            {
                if (on)
                    Wake(c);
                else if (c is Behaviour && ((Behaviour)c).awoken && ((Behaviour)c).enabled)
                    Call(c, "OnDisable", null, false);
            }
            foreach (Transform child in g.transform.children.ToArray())
                Propagate(child.gameObject, on);
        }

        internal static void Frame()
        {
            Time.Advance();
            foreach (Behaviour b in Behaviours().Where(b => !b.started))
            {
                if (!b || !b.enabled || !b.gameObject.live)
                    continue;
                b.started = true;
                Call(b, "Start", null, false);
            }
            Behaviour[] running = Behaviours().Where(b => b.started).ToArray();
            // Unity runs FixedUpdate on its fixed timestep, zero or more times a frame, and its
            // physics adds gravity, drag and collisions. Here FixedUpdate runs once in each frame
            // that has time, and a non-kinematic Rigidbody only moves by velocity times deltaTime,
            // so 20 units a second over 0.02 s moves it 0.4.
            if (Time.deltaTime > 0)
            {
                foreach (Behaviour b in running)
                    Call(b, "FixedUpdate", null, false);
                foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
                    r.transform.position += r.velocity * Time.deltaTime;
            }
            foreach (Behaviour b in running.Where(b => b && b.enabled))
                Call(b, "Update", null, false);
            for (Pending due; (due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault()) != null; )
            {
                invokes.Remove(due);
                if (due.target)
                    Call(due.target, due.method, null, false);
            }
            foreach (Behaviour b in running.Where(b => b && b.enabled))
                Call(b, "LateUpdate", null, false);
            foreach (Camera cam in Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
                foreach (Renderer r in Object.FindObjectsOfType<Renderer>().Where(r => r.enabled && cam.Sees(r.transform.position)))
                    r.SendMessage("OnWillRenderObject");
            // Unity finishes destruction after the Update loop and before rendering; here due
            // destructions run after the OnWillRenderObject pass, so an object destroyed this
            // frame still gets that message.
            foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToArray())
            {
                destroys.Remove(d);
                if (d.Key is GameObject)
                    Kill((GameObject)d.Key, true);
                else if (d.Key)
                    KillComponent((Component)d.Key, true);
            }
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToArray())
                    Kill(g, true);
                Application.loadedLevelName = scene;
                Action build;
                // Unity reports an error for a scene that is not in the build and keeps the
                // current one; this stub has already cleared the old scene and leaves it empty
                // under the new name.
                if (scenes.TryGetValue(scene, out build))
                    build();
            }
        }

        /// <summary>
        /// Unity refuses to destroy a Transform and logs an error; this stub removes a Transform
        /// like any other component.
        /// </summary>
        static void KillComponent(Component c, bool notify)
        {
            Behaviour b = c as Behaviour;
            if (notify && b != null && b.awoken && !c.destroyed)
            {
                if (b.enabled && c.gameObject.live)
                    Call(b, "OnDisable", null, false);
                Call(b, "OnDestroy", null, false);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static void Kill(GameObject g, bool notify)
        {
            if (g.destroyed)
                return;
            foreach (Transform child in g.transform.children.ToArray())
                Kill(child.gameObject, notify);
            foreach (Component c in g.components.ToArray())
                if (!(c is Transform))
                    KillComponent(c, notify);
            g.destroyed = g.transform.destroyed = true;
            if (g.transform.parent != null)
                g.transform.parent.children.Remove(g.transform);
            objects.Remove(g);
        }

        internal static void MakePrefab(GameObject g)
        {
            g.isPrefab = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children)
                MakePrefab(child.gameObject);
        }

        static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute));
        }
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f))
                        yield return f;
        }
        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>The inspector's defaults: null arrays, lists and serializable classes get empty instances.</summary>
        internal static void FillDefaults(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()).Where(f => f.GetValue(c) == null))
            {
                Type t = f.FieldType;
                if (t.IsArray)
                    f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsSerializableClass(t))
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (FieldInfo f in Fields(pair.Key.GetType()))
                    f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
                if (pair.Key is Behaviour)
                    ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
            }
            if (copy.live)
                Propagate(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.active = source.active;
            source.transform.CopyTo(copy.transform);
            copy.transform.Attach(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            Type t = value.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            // Unity does not serialize such a type, so a clone gets its own field initializer's
            // value; this stub gives the clone the same instance as the original.
            if (!IsSerializableClass(t))
                return value;
            object fresh = Activator.CreateInstance(t);
            foreach (FieldInfo f in Fields(t))
                f.SetValue(fresh, CopyValue(f.GetValue(value), map));
            return fresh;
        }
    }
}
