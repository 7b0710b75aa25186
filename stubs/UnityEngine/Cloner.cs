// Unity engine stand-in: Instantiate. Clones a whole hierarchy: new component instances (their
// field initialisers run), serialized fields (public or [SerializeField]) copied, arrays copied per
// instance, and references to objects inside the original pointed at their clones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = Copy(source, null, map);
            root.objectName = source.objectName + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            root.transform.position = position;
            root.transform.rotation = rotation;
            if (root.activeSelf && !Engine.building) Engine.Wake(root);
            return root;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.objectName) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = source.activeSelfValue;
            if (source.transform is RectTransform) go.transform.BecomeRect();
            Transform t = go.transform, s = source.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (parent is object) { t.parentValue = parent; parent.children.Add(t); }
            map[source] = go;
            map[s] = t;
            foreach (var c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AddInternal(copy);
                map[c] = copy;
            }
            foreach (Transform child in s.children.ToList()) Copy(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field marked [NonSerialized] is still copied here; Unity's
                    // Instantiate leaves such a field at its initialised value.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            // Lists and [Serializable] class instances come back as they are, so clone and
            // original share them; Unity gives the clone its own copies.
            return value;
        }
    }
}
