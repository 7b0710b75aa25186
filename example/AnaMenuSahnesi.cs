// The host's part: the main menu scene ("AnaMenu"), as the editor would hold it: the objects the
// menu scripts look for and the inspector values they need (prices, map level points).
using UnityEngine;
using UnityEngine.UI;
using static OyunHost.Yapi;

namespace OyunHost
{
    /// <summary>
    /// Builds the main menu scene by creating each object the menu scripts look for and filling
    /// their inspector fields. Konsol.SahneleriKaydet registers it as "AnaMenu".
    /// </summary>
    static class AnaMenuSahnesi
    {
        /// <summary>
        /// Map names in a fixed order. The single player list, the multiplayer map choice and
        /// OyunSahnesi's map objects are all sized from this array, so index i names the same map
        /// everywhere, and a name added here also adds a map object in the game scene.
        /// </summary>
        public static readonly string[] Haritalar = { "CITY", "DESERT", "SNOW" };

        public static void Kur()
        {
            // Every menu script goes onto this one object. Konsol's tap and set commands reach
            // each script by its type name, taking the first enabled component of that type.
            var genel = Obj("GENEL_SCRIPTLER");
            var canvas = Obj("Canvas").transform;
            // This source becomes UIAyarlar's MuzikGenelSource, while sound effects use a second
            // AudioSource added to GENEL_SCRIPTLER.
            var muzik = Obj("Muzik").AddComponent<AudioSource>();

            // Menu panels
            var ana = Panel("Menu_Ana", canvas);
            // Each button label is named after its caption with the spaces removed, so "SINGLE
            // PLAYER" becomes the object "SINGLEPLAYER" while its text stays "SINGLE PLAYER".
            foreach (var yazi in new[] { "SINGLE PLAYER", "MULTIPLAYER", "STORE", "SETTINGS", "QUIT" }) Label(yazi.Replace(" ", ""), ana.transform, yazi);
            // Unlike Menu_Ana and Menu_ArkaPlan, these panels are created with the extra false
            // argument.
            var ayar = Panel("Menu_Ayar", canvas, false);
            var store = Panel("Menu_Store", canvas, false);
            var cok = Panel("Menu_CokOyunculu", canvas, false);
            var tek = Panel("Menu_TekOyunculu", canvas, false);
            var hata = Panel("Menu_Hata", canvas, false);
            var arkaPlan = Panel("Menu_ArkaPlan", canvas);
            var yukleme = Panel("Menu_Yukleme", canvas, false);

            // Background slide and the sliding title
            var arka = arkaPlan.AddComponent<AnaEkranArkaPlanIlerleme>();
            // The background moves toward this target at speed 1. The title below starts at a
            // local height of 10 and moves toward its own target at speed 2.
            arka.HedefPozisyonObje = Obj("ArkaPlanHedef", canvas, 5, 0, 0);
            arka.Hiz = 1;
            var baslik = Label("Baslik", ana.transform, "ZOMBIE WAVES").gameObject.AddComponent<UIHareket>();
            baslik.transform.localPosition = new Vector3(0, 10, 0);
            baslik.HedefPozisyonObje = Obj("BaslikHedef", canvas, 0, 5, 0);
            baslik.Hiz = 2;

            var sesler = genel.AddComponent<MenuSesleri>();
            var sesKaynagi = genel.AddComponent<AudioSource>();
            var degistirme = genel.AddComponent<UIMenuDegistirme>();
            // UIMenuDegistirme gets every menu panel except Menu_Yukleme, which goes to
            // UIYuklemeMenusu further down.
            degistirme.Menu_Ana = ana; degistirme.Menu_Ayar = ayar; degistirme.Menu_Store = store;
            degistirme.Menu_CokOyunculu = cok; degistirme.Menu_TekOyunculu = tek; degistirme.Menu_Hata = hata;
            degistirme.Menu_ArkaPlan = arkaPlan;
            genel.AddComponent<UIAnaMenu>();
            genel.AddComponent<DontSleep>();

            // Settings
            var ayarlar = genel.AddComponent<UIAyarlar>();
            ayarlar.Text_SesYuzde = Label("Text_SesYuzde", ayar.transform);
            ayarlar.Text_MuzikYuzde = Label("Text_MuzikYuzde", ayar.transform);
            ayarlar.MuzikGenelSource = muzik;
            ayarlar.SoundGenelSource = sesKaynagi;
            string[] diller = { "ENGLISH", "TURKCE", "DEUTSCH", "ESPANOL" };
            ayarlar.Diller = new GameObject[4];
            // The language labels are named Dil0 to Dil3 and stored in the same order as the
            // names, so Diller[1] is the "TURKCE" label.
            for (int i = 0; i < 4; i++) ayarlar.Diller[i] = Label("Dil" + i, ayar.transform, diller[i]).gameObject;
            // Index 0 holds the off label and index 1 the on label.
            ayarlar.AutoAtak = new[] { Label("AutoAtakKapali", ayar.transform, "AUTO ATTACK OFF").gameObject, Label("AutoAtakAcik", ayar.transform, "AUTO ATTACK ON").gameObject };

            // Store, with the turning store model outside the canvas
            var model = Obj("StoreOyuncu", null, 0, 0, 5);
            var animObje = Obj("AnimatorObjesi", model.transform);
            animObje.AddComponent<Animator>();
            var storeAnim = model.AddComponent<OyuncuStoreAnimator>();
            storeAnim.AnimatorObjesi = animObje;
            // Six weapon children on the model, one for each of the six weapon names and prices
            // set below.
            storeAnim.Silahlar = Children(model.transform, "Silah", 6);
            var ui = genel.AddComponent<UIStore>();
            ui.StoreOyuncu = model.transform;
            ui.AltinSayisi = Label("AltinSayisi", store.transform, "0");
            ui.altMenu_CharacterCustimize = Panel("altMenu_CharacterCustimize", store.transform);
            ui.altMenu_Weapons = Panel("altMenu_Weapons", store.transform);
            ui.altMenu_PowerUp = Panel("altMenu_PowerUp", store.transform);
            ui.altMenu_Ammunation = Panel("altMenu_Ammunation", store.transform);
            // The clothing controls sit under the character customize sub-menu. The three clothing
            // objects come from the store model, and each has a price at the matching index.
            var kiyafet = ui.altMenu_CharacterCustimize.transform;
            ui.KiyafetFiyat = Label("KiyafetFiyat", kiyafet);
            ui.KiyafetSatinAl = Label("KiyafetSatinAl", kiyafet);
            ui.KiyafetKilit = Label("KiyafetKilit", kiyafet, "LOCKED").gameObject;
            ui.OyuncuKiyafetleri = Children(model.transform, "Kiyafet", 3);
            ui.OyuncuKiyafetleriFiyatDeger = new[] { 100, 200, 300 };
            ui.SatinAlColor = Color.white;
            var silahlar = ui.altMenu_Weapons.transform;
            string[] silahAdlari = { "M4", "AK47", "SHOTGUN", "SUBMACHINE", "PISTOL", "MINIGUN" };
            for (int i = 0; i < 6; i++) Label("Silah" + i, silahlar, silahAdlari[i]);
            // The price and buy labels start with the texts these lambdas return, empty and "BUY",
            // one label per index.
            ui.SilahFiyatlari = Labels(silahlar, "SilahFiyat", 6, i => "");
            ui.SilahSatinAl = Labels(silahlar, "SilahSatinAl", 6, i => "BUY");
            // Prices follow silahAdlari by index, so the M4 costs 150 and the PISTOL at index 4
            // costs 0.
            ui.SilahFiyatlariDeger = new[] { 150, 250, 350, 200, 0, 500 };
            var perk = ui.altMenu_PowerUp.transform;
            ui.SecilenPerkResmi = Children(perk, "SecilenPerk", 4);
            ui.PerkFiyatlari = Labels(perk, "PerkFiyat", 4, i => "");
            ui.PerkSatinAl = Labels(perk, "PerkSatinAl", 4, i => "BUY");
            // Perk and ammunition prices pair by index with the four selection images and the
            // price and buy labels built with them.
            ui.PerkFiyatlariDeger = new[] { 100, 100, 150, 150 };
            var cephane = ui.altMenu_Ammunation.transform;
            ui.SecilenAmmunationResmi = Children(cephane, "SecilenAmmunation", 4);
            ui.AmmunationFiyatlari = Labels(cephane, "AmmunationFiyat", 4, i => "");
            ui.AmmunationSatinAl = Labels(cephane, "AmmunationSatinAl", 4, i => "BUY");
            ui.AmmunationFiyatlariDeger = new[] { 50, 75, 100, 125 };

            // Single player: the map list
            var tekOyunculu = genel.AddComponent<UITekOyunculu>();
            tekOyunculu.AltMenu_EndlessHaritalar = Panel("AltMenu_EndlessHaritalar", tek.transform);
            // Each map gets a name label, Harita0 to Harita2, and an empty level label. Both sets
            // are built from Haritalar, so their counts always match.
            for (int i = 0; i < Haritalar.Length; i++) Label("Harita" + i, tekOyunculu.AltMenu_EndlessHaritalar.transform, Haritalar[i]);
            tekOyunculu.HaritaKalinanLeveller = Labels(tekOyunculu.AltMenu_EndlessHaritalar.transform, "HaritaLevel", Haritalar.Length, i => "");
            // Level points needed for each map index: CITY 0, DESERT 3 and SNOW 6.
            tekOyunculu.HaritaIcinGerekenLevelPointleri = new[] { 0, 3, 6 };

            // Multiplayer menu (its view sends the chosen map to players who join later)
            genel.AddComponent<PhotonView>();
            genel.AddComponent<PhotonNetworkKontrol>();
            var cokOyunculu = genel.AddComponent<UICokOyunculuMenu>();
            cokOyunculu.AltMenu_SecmeButonlari = Panel("AltMenu_SecmeButonlari", cok.transform);
            // The three choice labels are named CREATEGAME, JOINRANDOMGAME and JOINGAME, by the
            // same space-removing rule as the main buttons.
            foreach (var yazi in new[] { "CREATE GAME", "JOIN RANDOM GAME", "JOIN GAME" }) Label(yazi.Replace(" ", ""), cokOyunculu.AltMenu_SecmeButonlari.transform, yazi);
            cokOyunculu.AltMenu_CreateGameHaritaSec = Panel("AltMenu_CreateGameHaritaSec", cok.transform);
            cokOyunculu.OyunAdi = Input("OyunAdi", cokOyunculu.AltMenu_CreateGameHaritaSec.transform);
            // Filled in Haritalar order, so a chosen index means the same map as in the single
            // player list and in the game scene.
            cokOyunculu.Haritalar = new GameObject[Haritalar.Length];
            for (int i = 0; i < Haritalar.Length; i++) cokOyunculu.Haritalar[i] = Label("Harita" + i, cokOyunculu.AltMenu_CreateGameHaritaSec.transform, Haritalar[i]).gameObject;
            cokOyunculu.AltMenu_JoinGame = Panel("AltMenu_JoinGame", cok.transform);
            // The room name is typed into this field. Konsol's type command finds it by the object
            // name "katinacakOda".
            cokOyunculu.katinacakOda = Input("katinacakOda", cokOyunculu.AltMenu_JoinGame.transform);

            // Error, loading, and the cover that slides in before a scene opens
            var hataMenu = genel.AddComponent<UIHataMenu>();
            hataMenu.HataMenu = hata;
            hataMenu.Mesaj = Label("Mesaj", hata.transform);
            var yuklemeMenusu = genel.AddComponent<UIYuklemeMenusu>();
            yuklemeMenusu.YuklemeMenu = yukleme;
            yuklemeMenusu.YuklemeText = Label("YuklemeText", yukleme.transform);
            var gecis = genel.AddComponent<UIBolumAcVeYuklemeMenusuneGec>();
            // The cover image starts inactive at x -20, and GecisHedef is the point it is given as
            // its target.
            gecis.GecisMenusu = Img("GecisMenusu", canvas);
            gecis.GecisMenusu.transform.localPosition = new Vector3(-20, 0, 0);
            gecis.GecisMenusu.gameObject.SetActive(false);
            gecis.hedef = Obj("GecisHedef", canvas).transform;
            // Must be allocated before ZombiBilgisi runs, because that method writes into this
            // array by index.
            gecis.ZombiBilgileri = new GameObject[4];
            string[] bilgiler = { "ZOMBIE: FAST AND MANY", "YETI: HITS TWICE AS HARD", "ASTRO: TELEPORTS AHEAD", "SKELETON: NEVER STOPS" };
            // One hidden info label for each monster kind, in the order zombie, yeti, astro,
            // skeleton.
            for (int i = 0; i < 4; i++) ZombiBilgisi(gecis, i, bilgiler[i]);

            genel.AddComponent<AdmobManager>();
            BlankArt(genel);
        }

        /// <summary>
        /// Creates the info label under the cover image, hides it and stores it in slot i.
        /// GecisMenusu must already be assigned and ZombiBilgileri must have more than i slots, or
        /// this throws.
        /// </summary>
        static void ZombiBilgisi(UIBolumAcVeYuklemeMenusuneGec gecis, int i, string yazi)
        {
            var bilgi = Label("ZombiBilgi" + i, gecis.GecisMenusu.transform, yazi).gameObject;
            bilgi.SetActive(false);
            gecis.ZombiBilgileri[i] = bilgi;
        }
    }
}
