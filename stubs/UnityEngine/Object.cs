// Unity engine stand-in: the object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour). Written from the way the game's scripts call it; Unity itself does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        internal string objectName = "";

        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : objectName; }
            set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
        }

        public int GetInstanceID() { return id; }

        static bool Dead(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        /// <summary>
        /// Plain reference comparison in this stub, so a destroyed object's Equals(null) is false;
        /// Unity's Equals uses the same destroyed-aware comparison as ==, which gives true.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// Returns only the name in this stub; Unity's ToString appends the type in parentheses,
        /// for example "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) Engine.ScheduleDestroy(obj, t); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // A null original fails here with a NullReferenceException when gameObject is read on
            // the null Component. Any T that is neither a GameObject nor a Component fails the
            // cast here. Unity throws ArgumentException for a null original and also clones other
            // Object types.
            GameObject source = original is GameObject g ? g : ((Component)(object)original).gameObject;
            GameObject copy = Cloner.Clone(source, position, rotation);
            if (original is GameObject) return (T)(object)copy;
            int index = source.components.IndexOf((Component)(object)original);
            return (T)(object)copy.components[index];
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.sceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool prefab;
        internal bool inScene;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            objectName = name;
            AddInternal(new Transform());
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal void AddInternal(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform))
            {
                if (!(transform is RectTransform)) transform.BecomeRect();
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            AddInternal(c);
            if (c is UI.Graphic || c is UI.InputField) AddComponent(typeof(RectTransform));
            if (inScene && !Engine.building) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (var go in child.gameObject.Hierarchy()) yield return go;
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            bool after = activeInHierarchy;
            if (!inScene || Engine.building || before == after) return;
            if (after) Engine.Wake(this);
            else Engine.Deactivate(this);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                GameObject root = Find(parts[0]);
                Transform t = root == null ? null : root.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i]);
                return t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
            }
            return Engine.sceneObjects.FirstOrDefault(o => !o.destroyed && o.objectName == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.sceneObjects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public partial class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type t) { return owner.GetComponent(t); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            if (parentValue is object) parentValue.children.Remove(this);
            parentValue = p;
            if (p is object) p.children.Add(this);
            // Only position and rotation are restored. localScale is left as it was. Unity also
            // adjusts localScale to keep the world scale when worldPositionStays is true.
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        internal void BecomeRect()
        {
            var r = new RectTransform
            {
                localPosition = localPosition, localRotation = localRotation, localScale = localScale,
                parentValue = parentValue, children = children
            };
            r.gameObject = gameObject;
            if (parentValue is object) parentValue.children[parentValue.children.IndexOf(this)] = r;
            foreach (var c in children) c.parentValue = r;
            gameObject.components[0] = r;
        }

        public Vector3 position
        {
            // Parent scale is ignored in both the getter and the setter: the world position is the
            // parent position plus the rotated local position. Unity also multiplies localPosition
            // by the parent's lossy scale, so a scaled parent gives different results here.
            get { return parentValue is null ? localPosition : parentValue.position + parentValue.rotation * localPosition; }
            set { localPosition = parentValue is null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position); }
        }

        public Quaternion rotation
        {
            get { return parentValue is null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue is null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Translate(Vector3 v) { Translate(v, Space.Self); }
        public void Translate(Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space space) { Translate(new Vector3(x, y, z), space); }

        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space space)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space space) { Rotate(new Vector3(x, y, z), space); }

        public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
        public void LookAt(Vector3 target, Vector3 up)
        {
            Vector3 dir = target - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, up);
        }

        public Transform FindChild(string n) { return Find(n); }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.objectName == part);
                if (t is null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.inScene && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Enable(m); else Engine.Disable(m);
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal double resumeAt;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.coroutines) if (c.owner == (object)this && c.methodName == methodName) c.done = true;
        }

        public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines) if (c.owner == (object)this && c.routine == routine) c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines) if (c.owner == (object)this) c.done = true;
        }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
