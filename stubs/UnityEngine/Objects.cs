// Stand-in for the Unity engine: objects, components, the transform hierarchy, Instantiate and
// Destroy, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects.ToString here gives the bare name, unlike Unity, which adds the type in parentheses
    /// after the name.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        internal virtual bool IsGone => destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.IsGone, bn = b is null || b.IsGone;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.IsGone;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>
        /// Clones the whole hierarchy as an active root named "X(Clone)"; fields that point inside
        /// the original's hierarchy point at the clone's counterparts.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject src = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            EngineHost.suspend++;
            try
            {
                clone = CloneTree(src, null, map);
                clone.name = src.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
            }
            finally { EngineHost.suspend--; }
            EngineHost.Refresh(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.activeSelf = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            var t = go.transform;
            t.lp = src.transform.lp; t.lr = src.transform.lr; t.ls = src.transform.ls;
            if (src.transform is RectTransform rs) ((RectTransform)t).sizeDelta = rs.sizeDelta;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var comp in src.components)
            {
                if (comp is Transform) continue;
                var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
                go.Attach(copy);
                map[comp] = copy;
            }
            foreach (var child in src.transform.children.ToList())
                CloneTree(child.gameObject, t, map);
            return go;
        }

        /// <summary>
        /// Copies every instance field declared below MonoBehaviour, private and unserialized ones
        /// too, and leaves a List or other non-array reference shared with the original. Unity
        /// copies only serialized fields and gives the clone its own lists.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            for (var type = from.GetType(); type != null && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!(obj is null)) EngineHost.destroyQueue.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        string objName;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            objName = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            EngineHost.objects.Add(this);
            foreach (var type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public override string name { get => objName; set => objName = value; }
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public bool activeSelf
        {
            get => activeSelfField;
            internal set => activeSelfField = value;
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = transform; t != null; t = t.parentT)
                    if (!t.gameObject.activeSelfField) return false;
                return true;
            }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) EngineHost.behaviours.Add(mb);
            if (c is Collider2D col) EngineHost.colliders.Add(col);
            if (c is Rigidbody2D body) EngineHost.bodies.Add(body);
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            EngineHost.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb) EngineHost.Refresh(mb);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, list);
        }

        public static GameObject Find(string name) =>
            EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var mb in GetComponents<MonoBehaviour>())
                EngineHost.Send(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override bool IsGone => destroyed || go is null || go.destroyed;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour mb && mb.live)
                    EngineHost.Send(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal int yieldFrame, yieldStep;
        internal float resumeTime;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine to its first yield, then on in the player loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = this };
            coroutines.Add(co);
            EngineHost.Step(co);
            return co;
        }

        public void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
        }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
        }
    }

    public class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>Turns about the axis in the object's own space.</summary>
        public void Rotate(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle, axis);

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, parentT)) return;
            var wp = position;
            var wr = rotation;
            var ws = lossyScale;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                var ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
            }
            EngineHost.Refresh(go);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
