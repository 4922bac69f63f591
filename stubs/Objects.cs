// Stand-in for Unity's object model (Object, GameObject, Component, Transform, RectTransform,
// Behaviour, MonoBehaviour): not Unity, only what the game's scripts, its start and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        internal static bool Dead(Object o) { return (object)o == null || o.destroyed; }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, null, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return Clone(original, parent, null, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, null, position, true, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Clone(original, parent, position, true, rotation); }

        /// <summary>The game instantiates only GameObjects.</summary>
        private static T Clone<T>(T original, Transform parent, Vector3? position, bool worldStays, Quaternion? rotation = null) where T : Object
        {
            var source = original as GameObject;
            var copy = source.Copy(source.name + "(Clone)");
            var world = source.transform.position;
            copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            else if (worldStays) copy.transform.position = world;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.Wake();
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; a component passed in is ignored, unlike Unity, which
            // removes that component.
            if (!Dead(obj) && obj is GameObject go) Engine.pendingDestroy.Add(go);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var objects = Engine.SceneObjects().Where(g => g.activeInHierarchy).ToList();
            if (type == typeof(GameObject)) return objects.ToArray();
            var found = objects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        private bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, unlike Unity, where only UI objects have one.
            transform = new RectTransform();
            transform.gameObject = this;
            roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool isAsset { get { return transform.parent == null ? asset : transform.parent.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            // Sends Awake to scripts that have not yet been awoken, but never sends OnEnable or
            // OnDisable, unlike Unity.
            active = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Wake();
            return c;
        }

        /// <summary>
        /// The scene is not written: a missing engine component (UI, rendering, physics, camera) is
        /// added on first look-up; a script of the game is never added.
        /// </summary>
        public T GetComponent<T>()
        {
            if (TryGetComponent(out T found)) return found;
            var type = typeof(T);
            if (type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract && typeof(Component).IsAssignableFrom(type))
                return (T)(object)AddComponent(type);
            return default(T);
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = transform is T t ? t : components.OfType<T>().FirstOrDefault(c => !(c as Component).destroyed);
            return component != null;
        }

        /// <summary>Finds an active object by name, or by a path of names from any object.</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            foreach (var go in Engine.SceneObjects())
            {
                if (go.name != names[0] || !go.activeInHierarchy) continue;
                var t = go.transform;
                for (int i = 1; i < names.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.name == names[i] && c.gameObject.activeInHierarchy);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>Awake for each component of an active object that has not had it yet.</summary>
        internal void Wake()
        {
            if (!activeInHierarchy || isAsset) return;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken || mb.destroyed) continue;
                mb.awoken = true;
                Engine.Send(mb, "Awake");
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Wake();
        }

        /// <summary>A copy of the hierarchy with fresh components whose public fields are copied.</summary>
        internal GameObject Copy(string copyName)
        {
            var copy = new GameObject(copyName) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)transform).sizeDelta;
            foreach (var c in components)
            {
                var fresh = (Component)Activator.CreateInstance(c.GetType(), true);
                fresh.gameObject = copy;
                // Only public fields are copied: public lists and other non-Object class fields
                // keep the fresh instance's values, and references to Objects still point into the
                // original hierarchy, unlike Unity, which also copies serialized private fields
                // and remaps references within the cloned hierarchy to the clone.
                for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        if (value is Array array) value = array.Clone();
                        else if (value != null && !f.FieldType.IsValueType && !(value is string) && !(value is Object)) continue;
                        f.SetValue(fresh, value);
                    }
                copy.components.Add(fresh);
            }
            foreach (var child in transform.children) child.gameObject.Copy(child.name).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    /// <summary>Positions add up through the parents; rotation is kept but moves nothing.</summary>
    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Vector3 position
        {
            // A parent's scale and rotation do not act on the child's offset, unlike Unity: a
            // child at local (1, 0, 0) under a parent of scale 2 at the origin is at (1, 0, 0)
            // here and at (2, 0, 0) in Unity.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        /// <summary>
        /// Always world x, whatever the rotation, unlike Unity.
        /// </summary>
        public Vector3 right { get { return Vector3.right; } }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            if (_parent != null) _parent.children.Remove(this); else GameObject.roots.Remove(gameObject);
            _parent = newParent;
            if (_parent != null) _parent.children.Add(this); else GameObject.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        /// <summary>The scene is not written: a missing child is made, named by its index.</summary>
        public Transform GetChild(int index)
        {
            while (children.Count <= index) new GameObject(children.Count.ToString()).transform.SetParent(this, false);
            return children[index];
        }

        /// <summary>The scene is not written: a missing child on the path is made with that name.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var n in path.Split('/'))
            {
                var next = t.children.FirstOrDefault(c => c.name == n);
                if (next == null) { next = new GameObject(n).transform; next.SetParent(t, false); }
                t = next;
            }
            return t;
        }

        public void Translate(Vector3 translation) { position = position + translation; }
        public void Rotate(Vector3 eulers) { rotation = Quaternion.Euler(rotation.eulerAngles + eulers); }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Always at (0, 0), unlike Unity, where x and y depend on the pivot, e.g. -50 for a
        /// 100-wide rect with a centered pivot.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y); else sizeDelta = new Vector2(sizeDelta.x, size);
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Schedule(this, routine, 0); }
        public void Invoke(string methodName, float time) { Engine.Schedule(this, Engine.Call(this, methodName), time); }
    }

    public class Coroutine { internal IEnumerator routine; internal MonoBehaviour owner; internal float wakeAt; }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
