// The host's part: the game scene, registered as "TekOyunculu" and "CokOyunculu": GENEL_SCRIPTLER
// with the game's managers, the HUD, the end screen and the lobby under the canvas, the camera,
// spawn points, and three maps with obstacles, coins and a supply box.
using UnityEngine;
using UnityEngine.UI;
using static OyunHost.Yapi;

namespace OyunHost
{
    /// <summary>
    /// Builds the game scene. Konsol registers it under both "TekOyunculu" and "CokOyunculu", so
    /// single player and multiplayer share one layout.
    /// </summary>
    static class OyunSahnesi
    {
        public static void Kur()
        {
            // Runs first because the monster pool, the player spawner and the support manager
            // below read Prefabler's fields. After its first call it returns at once.
            Prefabler.Kur();
            var canvas = Obj("Canvas").transform;
            var genel = Obj("GENEL_SCRIPTLER");
            genel.AddComponent<PhotonView>();

            // In-game panels
            var oyun = Panel("Menu_Oyun", canvas);
            // Of the in-game panels, only Menu_Oyun is created without the false argument.
            var bitis = Panel("Menu_OyunbitisSingle", canvas, false);
            var giris = Panel("Menu_MultiplayerGiris", canvas, false);
            var menuler = genel.AddComponent<UIMenuDegistirmeOyunIci>();
            menuler.Menu_Oyun = oyun;
            menuler.Menu_OyunbitisSingle = bitis;
            menuler.Menu_MultiplayerGiris = giris;
            menuler.Menu_Pause = Panel("Menu_Pause", canvas, false);
            menuler.Menu_Ayar = Panel("Menu_Ayar", canvas, false);

            // HUD
            Img("CAN_IMAGE", oyun.transform);
            Label("CAN_TEXT", oyun.transform);
            var ui = genel.AddComponent<UIOyunIci>();
            ui.LevelIlerlemeDurumu = Label("LevelIlerlemeDurumu", oyun.transform);
            ui.LevelBitirmeOrani = Img("LevelBitirmeOrani", oyun.transform, 0);
            ui.Text_SuankiLevel = Label("Text_SuankiLevel", oyun.transform);
            ui.Text_Sarjor = Label("Text_Sarjor", oyun.transform);
            ui.SilahResmi = Img("SilahResmi", oyun.transform);
            ui.SilahDegistirButonResmi = Img("SilahDegistirButonResmi", oyun.transform);
            ui.Text_ElBombasi = Label("Text_ElBombasi", oyun.transform);
            ui.AmmunationDolmaResmi = Img("AmmunationDolmaResmi", oyun.transform);
            // The level transition text is parented straight to the canvas rather than to
            // Menu_Oyun.
            genel.AddComponent<LevelYoneticisi>().LevelGecisText = Label("LevelGecisText", canvas);

            // End screen
            var son = genel.AddComponent<UIOyunBitis>();
            son.Text_Sonuc = Label("Text_Sonuc", bitis.transform);
            son.Text_OldurulenZombi = Label("Text_OldurulenZombi", bitis.transform);
            son.Text_OldurulenYeti = Label("Text_OldurulenYeti", bitis.transform);
            son.Text_OldurulenAstro = Label("Text_OldurulenAstro", bitis.transform);
            son.Text_OldurulenSkeleton = Label("Text_OldurulenSkeleton", bitis.transform);
            son.Text_ToplanilanAltin = Label("Text_ToplanilanAltin", bitis.transform);

            // Lobby
            var lobi = genel.AddComponent<UIMultiplayerGiris>();
            // Both ready states are labels, and NotReadyButon is hidden so only READY shows at the
            // start.
            lobi.ReadyImage = Label("ReadyButon", giris.transform, "READY").gameObject;
            lobi.NotReadyImage = Label("NotReadyButon", giris.transform, "NOT READY").gameObject;
            lobi.NotReadyImage.SetActive(false);
            lobi.ChatText = Label("ChatText", giris.transform);
            lobi.GonderilecekText = Input("GonderilecekText", giris.transform);
            lobi.OyuncuResimleri = Children(giris.transform, "OyuncuResmi", 2);
            lobi.OyuncuIsimleri = new GameObject[2];
            lobi.OyuncuReady = new GameObject[2];
            lobi.OyuncuNotReady = new GameObject[2];
            // Two player slots, each with a name label plus a READY and a NOT READY label, indexed
            // like OyuncuResimleri.
            for (int i = 0; i < 2; i++)
            {
                lobi.OyuncuIsimleri[i] = Label("OyuncuIsmi" + i, giris.transform).gameObject;
                lobi.OyuncuReady[i] = Label("OyuncuReady" + i, giris.transform, "READY").gameObject;
                lobi.OyuncuNotReady[i] = Label("OyuncuNotReady" + i, giris.transform, "NOT READY").gameObject;
            }

            // Waves: a short first level
            var genarator = genel.AddComponent<CanavarGenarator>();
            genarator.LevelSayisi = 3;
            // Row 0 is null and never read, because the counts are indexed by level 1 to 3. Each
            // row lists zombies, yetis, astros and skeletons, so level 3 asks for 3, 2, 1 and 2.
            int[][] dalgalar = { null, new[] { 1, 1, 1, 1 }, new[] { 2, 1, 1, 1 }, new[] { 3, 2, 1, 2 } };
            for (int l = 1; l <= 3; l++)
            {
                // This writes into arrays it does not allocate, so CanavarGenarator must already
                // hold arrays with at least four slots, or this line throws.
                genarator.CikacakZombiSayisi[l] = dalgalar[l][0];
                genarator.CikacakYetiSayisi[l] = dalgalar[l][1];
                genarator.CikacakAstroSayisi[l] = dalgalar[l][2];
                genarator.CikacakSkeletonSayisi[l] = dalgalar[l][3];
                // Every level uses 2 as the time between units.
                genarator.BirimCikmaSuresi[l] = 2;
            }
            var depo = genel.AddComponent<CanavarDeposu>();
            depo.ZombiPrefab = new[] { Prefabler.Zombi };
            depo.YetiPrefab = Prefabler.Yeti;
            depo.AstroPrefab = Prefabler.Astro;
            depo.SkeletonPrefab = Prefabler.Skeleton;
            // Each pool size is larger than the most any single level asks for: 3 zombies, 2
            // yetis, 1 astro and 2 skeletons.
            depo.ZombiSayisi = 6; depo.YetiSayisi = 4; depo.AstroSayisi = 4; depo.SkeletonSayisi = 4;

            var genarate = genel.AddComponent<OyuncuGenarate>();
            genarate.OyuncuPrefab = Prefabler.Oyuncu;
            genel.AddComponent<OyunIciPhotonNetworkKontrol>();
            // The same point, 10, 15, 10, that the Main Camera object is placed at below.
            genel.AddComponent<OyuncuKameraTakip>().kameraBaslangicPozisyonu = new Vector3(10, 15, 10);
            genel.AddComponent<DestekManager>().canDestek = Prefabler.CanDestek;
            genel.AddComponent<OyunIciStaticDegiskenler>();
            genel.AddComponent<Referanslar>();
            var astar = genel.AddComponent<AstarPath>();
            // A pathfinding grid of 80 by 80 nodes, each 1 unit wide.
            astar.width = 80; astar.depth = 80; astar.nodeSize = 1;
            var haritalar = genel.AddComponent<HaritaYoneticisi>();
            genel.AddComponent<AdmobManager>();

            var kamera = Obj("Main Camera", null, 10, 15, 10);
            // Tagged MainCamera so it counts as the scene's main camera.
            kamera.tag = "MainCamera";
            kamera.AddComponent<Camera>();

            // The spawn markers are grouped by tag: two player points 3 apart, and four monster
            // points at the corners, ±15 on both axes.
            Marker("OyuncuNoktasi0", null, "OyuncuNoktalari", 0, 0);
            Marker("OyuncuNoktasi1", null, "OyuncuNoktalari", 3, 0);
            Marker("ZombiNoktasi0", null, "ZombiNoktalari", 15, 15);
            Marker("ZombiNoktasi1", null, "ZombiNoktalari", -15, 15);
            Marker("ZombiNoktasi2", null, "ZombiNoktalari", 15, -15);
            Marker("ZombiNoktasi3", null, "ZombiNoktalari", -15, -15);

            // One map for each name in AnaMenuSahnesi.Haritalar, so map index i here matches the
            // map picked at index i in the menus.
            haritalar.Haritalar = new Transform[AnaMenuSahnesi.Haritalar.Length];
            for (int i = 0; i < haritalar.Haritalar.Length; i++) haritalar.Haritalar[i] = HaritaKur(i);
            BlankArt(genel);
        }

        /// <summary>
        /// Builds map no with two obstacles whose widths grow with the number, three coins and a
        /// supply box. Only map 0 is left active.
        /// </summary>
        static Transform HaritaKur(int no)
        {
            var harita = Obj("Harita" + no).transform;
            // For map 0 the two widths are 6 and 4; for map 2 they are 10 and 6.
            Engel(harita, 0, 8, 6 + 2 * no);
            Engel(harita, -8, 0, 4 + no);
            for (int i = 1; i <= 3; i++)
            {
                // The coins lie on a line stepping 1.5 at a time: i = 1 gives x -1.305 and z
                // -0.75, and i = 3 gives x -3.915 and z -2.25.
                var altin = Obj("Altin", harita, -0.87f * 1.5f * i, 0.5f, -0.5f * 1.5f * i);
                altin.AddComponent<Altin>();
                Collider<SphereCollider>(altin, true, 0.5f);
            }
            var kutu = Obj("Box", harita, 5, 1, 5);
            kutu.AddComponent<MeshRenderer>();
            Collider<BoxCollider>(kutu, true, 1f);
            // The box gets a renderer, a sphere-free box collider and a Box script whose
            // AlindiIcon is a child of the box.
            kutu.AddComponent<Box>().AlindiIcon = Obj("AlindiIcon", kutu.transform).transform;
            harita.gameObject.SetActive(no == 0);
            return harita;
        }

        /// <summary>
        /// Adds one obstacle at height 1 with tag and layer Nesneler. Its box collider is sized
        /// genislik wide, 2 high and 1 deep, and it carries MermiYokEdenObstacles.
        /// </summary>
        static void Engel(Transform harita, float x, float z, float genislik)
        {
            var engel = Obj("Engel", harita, x, 1, z);
            engel.tag = "Nesneler";
            engel.layer = Layer("Nesneler");
            Collider<BoxCollider>(engel, false, 1f).size = new Vector3(genislik, 2, 1);
            engel.AddComponent<MermiYokEdenObstacles>();
        }
    }
}
