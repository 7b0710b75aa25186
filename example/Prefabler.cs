// The host's part: the prefabs and resources (the player, the four monster kinds, bullets,
// grenade, mine, C4, rocket, health pickup), with the inspector values the scripts need. Prefabs
// stay outside every scene and never wake; the game clones them.
using UnityEngine;
using UnityEngine.UI;
using static OyunHost.Yapi;

namespace OyunHost
{
    /// <summary>
    /// Builds the shared prefabs once and keeps them in static fields that the scenes and the
    /// player prefab read.
    /// </summary>
    static class Prefabler
    {
        public static GameObject Oyuncu, Zombi, Yeti, Astro, Skeleton, Mermi, ElBombasi, Mayin, C4, Roket, CanDestek;
        /// <summary>
        /// OyunSahnesi, EskiDepolarSahnesi and Konsol.SahneleriKaydet all call Kur, but only the
        /// first call builds anything.
        /// </summary>
        static bool hazir;

        public static void Kur()
        {
            if (hazir) return;
            hazir = true;
            // The bullet and explosive prefabs are built before the player, because OyuncuKur
            // stores Mermi, ElBombasi, Roket, Mayin and C4 in its weapon fields. Building the
            // player first would store nulls there.
            Mermi = Engine.MakePrefab(MermiKur);
            // PatlayiciKur creates the Patlama child before calling this lambda, so
            // FindChild("Patlama") inside it finds that child.
            ElBombasi = Engine.MakePrefab(() => PatlayiciKur("ElBombasi", "ElBombasi", go =>
            {
                go.AddComponent<global::ElBombasi>().Patlama = go.transform.FindChild("Patlama").gameObject;
            }));
            // Mines and C4 are built without a Rigidbody.
            Mayin = Engine.MakePrefab(() => PatlayiciKur("Mayin", "Mayin", go =>
            {
                var m = go.AddComponent<global::Mayin>();
                m.Patlama = go.transform.FindChild("Patlama").gameObject;
                m.mayin = Obj("mayin", go.transform);
            }, rigidbody: false));
            // C4 reuses the mine's "Mayin" tag for its blast and gets a C4Buton child. The rocket
            // below reuses the grenade's "ElBombasi" tag.
            C4 = Engine.MakePrefab(() => PatlayiciKur("C4", "Mayin", go =>
            {
                var c = go.AddComponent<global::C4>();
                c.Patlama = go.transform.FindChild("Patlama").gameObject;
                c.mayin = Obj("mayin", go.transform);
                c.ui = Obj("C4Buton", go.transform);
            }, rigidbody: false));
            Roket = Engine.MakePrefab(() => PatlayiciKur("RPGRoket", "ElBombasi", go =>
            {
                // The rocket keeps PatlayiciKur's default Rigidbody, which must exist for this
                // line to turn its gravity off.
                go.GetComponent<Rigidbody>().useGravity = false;
                go.AddComponent<RPGRoket>().Patlama = go.transform.FindChild("Patlama").gameObject;
            }));
            // The health pickup carries tag DestekCan, and OyunSahnesi hands it to DestekManager.
            CanDestek = Engine.MakePrefab(() =>
            {
                var go = Obj("CanDestek");
                go.tag = "DestekCan";
                Collider<SphereCollider>(go, true, 1f);
                return go;
            });
            Oyuncu = Engine.MakePrefab(OyuncuKur);
            // The monsters differ by movement script, network script, walk speed, health and
            // whether they get extra controllers: Zombi 2 and 50, Yeti 2.5 and 100, Astro 2 and
            // 50, Skeleton 1.8 and 50. Skeleton shares ZombiNetwork.
            Zombi = Engine.MakePrefab(() => CanavarKur<RunnerHareket, ZombiNetwork>("Zombi", 2f, 50, true));
            Yeti = Engine.MakePrefab(() => CanavarKur<YetiHaraket, YetiNetwork>("Yeti", 2.5f, 100, false));
            Astro = Engine.MakePrefab(() => CanavarKur<AstroHareket, AstroNetwork>("Astro", 2f, 50, true));
            Skeleton = Engine.MakePrefab(() => CanavarKur<SkeletonHaraket, ZombiNetwork>("Skeleton", 1.8f, 50, false));
            // Only the player and the four monsters are registered as resources, each under its
            // prefab's name.
            foreach (var p in new[] { Oyuncu, Zombi, Yeti, Astro, Skeleton }) Engine.RegisterResource(p.name, p);
        }

        /// <summary>
        /// The bullet carries tag MERMI, has gravity off and uses a 0.3 sphere collider.
        /// </summary>
        static GameObject MermiKur()
        {
            var go = Obj("Mermi");
            go.tag = "MERMI";
            go.AddComponent<MeshRenderer>();
            go.AddComponent<Rigidbody>().useGravity = false;
            Collider<SphereCollider>(go, true, 0.3f);
            return go;
        }

        /// <summary>
        /// Gives each explosive a renderer, an optional Rigidbody and a 0.3 sphere, plus an
        /// inactive Patlama child with the given tag and a 5 sphere. The per-kind script runs last
        /// so it can reach that child.
        /// </summary>
        static GameObject PatlayiciKur(string ad, string patlamaTag, System.Action<GameObject> script, bool rigidbody = true)
        {
            var go = Obj(ad);
            go.AddComponent<MeshRenderer>();
            if (rigidbody) go.AddComponent<Rigidbody>();
            Collider<SphereCollider>(go, true, 0.3f);
            var patlama = Obj("Patlama", go.transform);
            patlama.tag = patlamaTag;
            Collider<SphereCollider>(patlama, true, 5f);
            patlama.SetActive(false);
            script(go);
            return go;
        }

        static GameObject OyuncuKur()
        {
            var go = Obj("Oyuncu");
            go.tag = "Oyuncu";
            go.AddComponent<PhotonView>();
            go.AddComponent<Rigidbody>();
            // A 1 by 2 by 1 box centred at height 1, so the body spans heights 0 to 2.
            var govde = Collider<BoxCollider>(go, false, 1f);
            govde.size = new Vector3(1, 2, 1);
            govde.center = new Vector3(0, 1, 0);
            go.AddComponent<AudioSource>();

            var ozellik = go.AddComponent<OyuncuOzellik>();
            ozellik.Can = 100;
            // This name tag is a Text in the world. Konsol's show lists it after the canvas as its
            // root object's name, a slash and "Isim".
            ozellik.Text_Isim = Label("Isim", go.transform);

            var anim = go.AddComponent<OyuncuAnimatorKontrol>();
            anim.AnimatorObjesi = Obj("AnimatorObjesi", go.transform);
            anim.AnimatorObjesi.AddComponent<Animator>();

            var ses = go.AddComponent<OyuncuSesKontrol>();
            ses.HareketAudi = Obj("HareketAudi", go.transform);
            ses.HareketAudi.AddComponent<AudioSource>();

            // Weapons: 0 M4, 1 AK47, 2 shotgun, 3 submachine, 4 pistol, 5 minigun, 6 grenade, 7 rocket launcher
            var silah = go.AddComponent<OyuncuSilahKontrol>();
            // Eight weapon children and eight muzzle-effect children, indexed by the weapon order
            // above.
            silah.Silahlar = Children(go.transform, "Silah", 8, false);
            silah.MermiAtesEfektleri = Children(go.transform, "AtesEfekti", 8, false);
            silah.MermiDogusNoktalari = new Transform[8];
            silah.MermiHedefNoktalari = new Transform[8];
            for (int i = 0; i < 8; i++)
            {
                // Each weapon's bullets start 0.8 ahead at height 1 and aim at a point 10 ahead at
                // the same height.
                silah.MermiDogusNoktalari[i] = Obj("MermiDogus" + i, go.transform, 0, 1, 0.8f).transform;
                silah.MermiHedefNoktalari[i] = Obj("MermiHedef" + i, go.transform, 0, 1, 10).transform;
            }
            silah.OyuncununOnu = Obj("OyuncununOnu", go.transform, 0, 1, 2).transform;
            silah.ElBombasiAtmaYonu = Obj("ElBombasiAtmaYonu", go.transform);
            silah.C4AtmaEfekti = Obj("C4AtmaEfekti", go.transform);
            silah.C4AtmaEfekti.SetActive(false);
            // Each per-weapon array here has eight entries in weapon order. The shotgun at index 2
            // holds 8 rounds, reloads in 3, reaches 10 and fires 60 a minute. The minigun at index
            // 5 fires 1200 a minute, which is 20 a second.
            silah.SilahSarjorKapasitesi = new[] { 30, 30, 8, 40, 12, 100, 1, 1 };
            silah.SilahSarjorDoldurmaSuresi = new[] { 2f, 2f, 3f, 2f, 1.5f, 4f, 1f, 1f };
            silah.SilahMenzil = new[] { 20f, 20f, 10f, 15f, 12f, 20f, 10f, 10f };
            silah.SilahaGoreYurumeHizi = new[] { 3f, 3f, 3f, 3.5f, 4f, 2.5f, 3f, 3f };
            silah.AktifDakikaBasiAtes = new[] { 600f, 600f, 60f, 900f, 300f, 1200f, 60f, 60f };
            // Weapons 0 to 5 fire the bullet prefab, weapon 6 throws the grenade and weapon 7
            // fires the rocket.
            silah.SilahMermi = new[] { Mermi, Mermi, Mermi, Mermi, Mermi, Mermi, ElBombasi, Roket };
            silah.Mayin = Mayin;
            silah.C4 = C4;
            silah.RPGRoket = Roket;

            go.AddComponent<OyuncuHareketKontrolor>();
            var collider = go.AddComponent<OyuncuColliderKontrol>();
            collider.HasarAlma = Obj("HasarAlma", go.transform);
            collider.HasarAlma.AddComponent<MeshRenderer>().enabled = false;
            collider.CanImageDairesel = Obj("CanImageDairesel", go.transform);
            collider.CanImageDairesel.AddComponent<SpriteRenderer>();
            collider.CanImageDaireselYon = Obj("CanImageDaireselYon", go.transform);
            collider.CanImageDaireselYon.AddComponent<SpriteRenderer>();
            go.AddComponent<OyuncuNetwork>();
            go.AddComponent<OyuncuKiyafetKontrol>().OyuncuKiyafetleri = Children(go.transform, "Kiyafet", 3, false);
            // Five turret children serve as the targeting objects.
            go.AddComponent<OyuncuZombiHedefle>().hedefler = Children(go.transform, "Taret", 5, false);
            BlankArt(go);
            return go;
        }

        /// <summary>
        /// Builds one monster prefab. Every kind gets tag and layer Zombi, so a lookup by "Zombi"
        /// treats all four kinds alike.
        /// </summary>
        static GameObject CanavarKur<THareket, TNetwork>(string ad, float yurumeHizi, float can, bool ozelKontroller)
            where THareket : MonoBehaviour where TNetwork : MonoBehaviour
        {
            var go = Obj(ad);
            go.tag = "Zombi";
            go.layer = Layer("Zombi");
            go.AddComponent<PhotonView>();
            go.AddComponent<Animator>().runtimeAnimatorController = Controller(yurumeHizi);
            var govde = Collider<BoxCollider>(go, false, 1f);
            govde.size = new Vector3(1, 2, 1);
            govde.center = new Vector3(0, 1, 0);
            go.AddComponent<Seeker>();
            var ozellik = go.AddComponent<ZombiOzellikler>();
            ozellik.HareketHizi = 1;
            ozellik.Can = can;
            // With extra controllers the monster gets two, built from its walk speed and from 1.2
            // times it, so the Zombi's come from 2 and 2.4. Otherwise it gets an empty array, not
            // null.
            ozellik.Ocontroller = ozelKontroller
                ? new[] { Controller(yurumeHizi), Controller(yurumeHizi * 1.2f) }
                : new AnimatorOverrideController[0];
            Obj("HasarAlma", go.transform);
            go.AddComponent<ZombiCanAI>().CanImage = Img("CanBar", go.transform);
            var saldiri = Obj("Saldiri", go.transform, 0, 1, 0);
            // The attack reach is a 1.5 sphere at height 1. The MayinAlgilayici sphere of 0.5 sits
            // lower, at height 0.5.
            Collider<SphereCollider>(saldiri, true, 1.5f);
            var algilayici = Obj("MayinAlgilayici", go.transform, 0, 0.5f, 0);
            Collider<SphereCollider>(algilayici, true, 0.5f);
            var hareket = go.AddComponent<THareket>();
            // THareket must have a public instance field named SaldirCol. If it has none, GetField
            // returns null and SetValue throws a NullReferenceException.
            typeof(THareket).GetField("SaldirCol").SetValue(hareket, saldiri);
            // Only the astro gets the MicroMale and teleport-effect children, and the effect
            // starts inactive.
            if (hareket is AstroHareket astro)
            {
                astro.MicroMale = Obj("MicroMale", go.transform);
                astro.IsinlamaEfekti = Obj("IsinlamaEfekti", go.transform);
                astro.IsinlamaEfekti.SetActive(false);
            }
            go.AddComponent<TNetwork>();
            return go;
        }
    }
}
