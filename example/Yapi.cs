// The host's part: small helpers to build scene objects, as the Unity editor would lay them out.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace OyunHost
{
    static class Yapi
    {
        /// <summary>
        /// worldPositionStays is false and localPosition is set afterwards, so x, y and z are
        /// offsets from parent, or world coordinates when parent is null.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static GameObject Panel(string name, Transform parent, bool active = true)
        {
            var go = Obj(name, parent);
            go.AddComponent<RectTransform>();
            go.SetActive(active);
            return go;
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            var t = Obj(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Img(string name, Transform parent, float fill = 1)
        {
            var i = Obj(name, parent).AddComponent<Image>();
            i.fillAmount = fill;
            return i;
        }

        public static InputField Input(string name, Transform parent)
        {
            return Obj(name, parent).AddComponent<InputField>();
        }

        /// <summary>
        /// The marker sits at height 0 on the x–z plane and carries the given tag, so code that
        /// finds objects by tag reaches it.
        /// </summary>
        public static GameObject Marker(string name, Transform parent, string tag, float x, float z)
        {
            var go = Obj(name, parent, x, 0, z);
            go.tag = tag;
            go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>
        /// size is the radius for a SphereCollider and the cube edge for a BoxCollider: size 2
        /// gives radius 2 or a 2×2×2 box, and any other collider type only gets isTrigger set.
        /// </summary>
        public static T Collider<T>(GameObject go, bool trigger, float size) where T : Collider
        {
            var c = go.AddComponent<T>();
            c.isTrigger = trigger;
            if (c is SphereCollider s) s.radius = size;
            if (c is BoxCollider b) b.size = Vector3.one * size;
            return c;
        }

        /// <summary>
        /// Unity's NameToLayer gives -1 for a layer name that is not defined.
        /// </summary>
        public static int Layer(string name) { return LayerMask.NameToLayer(name); }

        /// <summary>
        /// Names are prefix plus index: prefix "Slot" with count 3 gives Slot0, Slot1 and Slot2
        /// under parent, and count 0 gives an empty array.
        /// </summary>
        public static GameObject[] Children(Transform parent, string prefix, int count, bool active = true)
        {
            return Enumerable.Range(0, count).Select(i => { var g = Obj(prefix + i, parent); g.SetActive(active); return g; }).ToArray();
        }

        public static Text[] Labels(Transform parent, string prefix, int count, Func<int, string> text)
        {
            return Enumerable.Range(0, count).Select(i => Label(prefix + i, parent, text(i))).ToArray();
        }

        /// <summary>Every art field left unassigned (clips, sprites) gets a blank placeholder.</summary>
        public static void BlankArt(GameObject root)
        {
            // Children are filled first, recursively, so the whole hierarchy under root is covered
            // and not just its top object.
            foreach (Transform t in root.transform) BlankArt(t.gameObject);
            foreach (var c in root.GetComponents<MonoBehaviour>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    // Only public instance fields are scanned, and a null clip becomes one named
                    // after its field.
                    if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, new AudioClip(f.Name));
                    if (f.FieldType == typeof(Sprite[]))
                    {
                        var a = (Sprite[])f.GetValue(c);
                        // Only null slots of the existing array are filled and its length is kept:
                        // an empty ten-slot SilahIkonlari becomes sprites SilahIkonlari0 to
                        // SilahIkonlari9.
                        for (int i = 0; i < a.Length; i++) if (a[i] == null) a[i] = new Sprite(f.Name + i);
                    }
                }
        }

        /// <summary>
        /// The walk speed goes on a new base controller, which the returned override controller
        /// wraps.
        /// </summary>
        public static AnimatorOverrideController Controller(float walkSpeed)
        {
            var c = new RuntimeAnimatorController();
            c.moveSpeeds["walk"] = walkSpeed;
            return new AnimatorOverrideController(c);
        }
    }
}
