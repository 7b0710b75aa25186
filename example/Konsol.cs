// The host's part: the typed input. Each line is one command:
//   tap Component.Method [arg]   press a button: call that public method of the active component
//   type ObjectName text         type into the InputField of that object
//   set Component.field value    hold a button or a joystick (true/false, a number, or x y z)
//   wait seconds                 let the game run that long
//   show                         print each active Text (and Image fill) under the canvas,
//                                then each Text over the world (name tags)
//   quit                         quit
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace OyunHost
{
    public class Konsol
    {
        readonly TextWriter cikti;
        readonly Action<int> kareCalistir;

        /// <param name="kareCalistir">Runs that many frames (in real time for the program, at once in tests).</param>
        public Konsol(TextWriter cikti, Action<int> kareCalistir)
        {
            this.cikti = cikti;
            this.kareCalistir = kareCalistir;
        }

        public static void SahneleriKaydet()
        {
            Engine.RegisterScene("AnaMenu", AnaMenuSahnesi.Kur);
            Engine.RegisterScene("TekOyunculu", OyunSahnesi.Kur);
            Engine.RegisterScene("CokOyunculu", OyunSahnesi.Kur);
            Engine.RegisterScene("EskiDepolar", EskiDepolarSahnesi.Kur);
            Prefabler.Kur();
        }

        /// <summary>Runs one line; false when it asks to quit.</summary>
        public bool Calistir(string satir)
        {
            string[] p = satir.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith("#")) return true;
            try
            {
                switch (p[0])
                {
                    case "tap": Bas(p[1], p.Length > 2 ? p[2] : null); break;
                    case "type": GameObject.Find(p[1]).GetComponent<InputField>().text = p.Length > 2 ? p[2] : ""; break;
                    case "set": Ayarla(p[1], p[2]); break;
                    case "wait": kareCalistir((int)Math.Round(Sayi(p[1]) * 60)); break;
                    case "show": Goster(); break;
                    case "quit": return false;
                    default: cikti.WriteLine("? " + satir); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is NullReferenceException || e is ArgumentException || e is FormatException || e is InvalidOperationException)
            {
                cikti.WriteLine("? " + satir + " (" + e.Message + ")");
            }
            return !Engine.QuitRequested;
        }

        static float Sayi(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static Component Bul(string tip)
        {
            return UnityEngine.Object.FindObjectsOfType<Component>()
                .FirstOrDefault(c => c.GetType().Name == tip && (!(c is Behaviour b) || b.enabled))
                ?? throw new ArgumentException("no active " + tip);
        }

        void Bas(string hedef, string arg)
        {
            string[] tm = hedef.Split('.');
            var c = Bul(tm[0]);
            var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .First(x => x.Name == tm[1] && x.GetParameters().Length == (arg == null ? 0 : 1));
            object[] args = arg == null ? null : new[] { Deger(m.GetParameters()[0].ParameterType, arg) };
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        void Ayarla(string hedef, string deger)
        {
            string[] tf = hedef.Split('.');
            var c = Bul(tf[0]);
            var f = c.GetType().GetField(tf[1], BindingFlags.Public | BindingFlags.Instance);
            f.SetValue(c, Deger(f.FieldType, deger));
        }

        static object Deger(Type tip, string s)
        {
            if (tip == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
            if (tip == typeof(float)) return Sayi(s);
            if (tip == typeof(bool)) return bool.Parse(s);
            if (tip == typeof(GameObject)) return GameObject.Find(s);
            if (tip == typeof(Vector3))
            {
                float[] v = s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Sayi).ToArray();
                return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
            }
            return s;
        }

        /// <summary>Prints the screen: each active Text and Image under the canvas, with its path, then the name tags.</summary>
        public void Goster()
        {
            cikti.WriteLine("--- " + Engine.ActiveScene);
            foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "Canvas" && t.parent == null))
                Yaz(canvas, "Canvas");
            // Texts over the world, such as a player's name tag.
            foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(x => x.enabled && Kok(x.transform).name != "Canvas"))
                cikti.WriteLine(Kok(text.transform).name + "/" + text.name + ": " + text.text);
            cikti.WriteLine("===");
            cikti.Flush();
        }

        static Transform Kok(Transform t) { while (t.parent != null) t = t.parent; return t; }

        void Yaz(Transform t, string yol)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var text = t.GetComponent<Text>();
            if (text != null && text.enabled) cikti.WriteLine(yol + ": " + text.text.Replace("\n", " | "));
            var image = t.GetComponent<Image>();
            if (image != null && image.enabled)
                cikti.WriteLine(yol + ": [" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]" + (image.sprite == null ? "" : " " + image.sprite.name));
            foreach (Transform c in t) Yaz(c, yol + "/" + c.name);
        }
    }
}
