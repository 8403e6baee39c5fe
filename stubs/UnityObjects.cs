// Stands in for the engine (UnityEngine): objects, components and Instantiate/Destroy.
// A plain runtime that lets the scripts run, not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;
        internal readonly long id = ++lastId;
        static long lastId;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null, yNull = (object)y == null;
            if (xNull && yNull) return true;
            if (yNull) return x.destroyed;
            if (xNull) return y.destroyed;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return (object)exists != null && !exists.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Copy(original, null, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Copy(original, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj != null) Engine.destroys.Add((obj, Engine.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Searches live objects in creation order and returns the first hit; Unity promises no
            // order.
            foreach (GameObject go in Engine.live)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                T c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        // The copy gets the original's components with their field values; references into the
        // copied hierarchy point at the copy.
        static Object Copy(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var made = new List<GameObject>();
            GameObject copy = CloneTree(source, map, made);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            Engine.Born(made);
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var c = new GameObject(g.name, false);
            c.tag = g.tag;
            c.active = g.activeSelf;
            c.transform.position = g.transform.position;
            c.transform.rotation = g.transform.rotation;
            c.transform.localScale = g.transform.localScale;
            map[g] = c;
            map[g.transform] = c.transform;
            made.Add(c);
            foreach (Component comp in g.components)
            {
                if (comp is Transform) continue;
                var n = (Component)Activator.CreateInstance(comp.GetType(), true);
                c.Attach(n);
                map[comp] = n;
            }
            foreach (Transform child in g.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map, made);
                cc.transform.parentT = c.transform;
                c.transform.children.Add(cc.transform);
            }
            return c;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                if (n.Rank == 1)
                {
                    for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return n;
            }
            return v;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool live;      // in the running scene (not a prefab, not under a builder)
        internal bool template;  // made by Engine.Prefab
        internal bool kept;      // DontDestroyOnLoad


        public GameObject(string name) : this(name, false)
        {
            Engine.Born(new List<GameObject> { this });
        }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            this.template = template;
            tag = "Untagged";
            transform = new Transform();
            Attach(transform);
            Engine.all.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t) return t;
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!live) return;
            Engine.Say((value ? "show " : "hide ") + name);
            if (was && !activeInHierarchy) Engine.SleepTree(this);
            if (!was && activeInHierarchy) Engine.WakeTree(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    // Positions are world positions; a parent only hides or stops its children.
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion m_Rotation = Quaternion.identity;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get { return m_Rotation; } set { m_Rotation = value; } }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Adds the angles to the stored euler angles; Unity composes the rotation in local
            // space, which gives the same result only for turns about one axis.
            m_Rotation.eulerAngles = m_Rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }

        public Transform parent { get { return parentT; } }

        public void SetParent(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (gameObject.live && Engine.IsTemplate(gameObject)) Engine.Unlive(gameObject);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!(this is MonoBehaviour mb) || !go.live || !go.activeInHierarchy) return;
                if (value) Engine.Wake(go);
                else if (mb.onEnabled)
                {
                    mb.onEnabled = false;
                    Engine.Send(mb, "OnDisable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(e => e.target == (object)this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(e => e.target == (object)this && e.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(e => e.target == (object)this && e.method == methodName); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
    }

    // A box of `size` (scaled by |localScale|) centred on the transform.
    public class Collider2D : Behaviour
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Sprite : Object
    {
        readonly Vector2 m_Size;

        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            m_Size = size;
        }

        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(m_Size.x, m_Size.y, 0)); } }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            // Reports a line and nothing else: there is no state machine, so no animation plays
            // and no transition fires.
            if (go.live) Engine.Say("anim " + go.name + " " + name);
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            // Only reports a line; no sound plays.
            if (go.live) Engine.Say("sound " + go.name);
        }

        public void Stop()
        {
            if (go.live) Engine.Say("stop " + go.name);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// Returns the first Camera on any active live object, tag ignored; Unity's Camera.main is
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }
}
