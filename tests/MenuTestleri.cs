/*
 * Runs the main menu scene through tap lines and checks the printed screen, where each entry
 * appears as a path with its text and hidden menus drop out. Calinan collects the names of clips
 * played by the MenuSesleri audio source, so the tests can check which click sound each tap made.
 * Settings and store choices are checked both on screen and in PlayerPrefs, and the settings test
 * reloads the scene to see the saved values come back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The main menu scene.
public class MenuTestleri : OyunTesti
{
    static string[] Calinan() { return Bul<MenuSesleri>().GetComponent<AudioSource>().Played.Select(c => c.name).ToArray(); }

    [Fact]
    public void MenulerArasiGezinti()
    {
        // Opening single player hides the main menu, so no Menu_Ana path is printed.
        string ekran = Calistir("tap UIAnaMenu.TekOyunculuAc");
        Assert.Contains("Menu_TekOyunculu/AltMenu_EndlessHaritalar/Harita0: CITY", ekran);
        Assert.DoesNotContain("Menu_Ana/", ekran);
        ekran = Calistir("tap UITekOyunculu.AnaMenuyeDon", "tap UIAnaMenu.StoreAc");
        Assert.Contains("Menu_Store/", ekran);
        // The store hides the Menu_ArkaPlan background, and settings show it again.
        Assert.False(Nesne("Canvas").transform.FindChild("Menu_ArkaPlan").gameObject.activeSelf);
        ekran = Calistir("tap UIStore.AnaMenuyeDon", "tap UIAnaMenu.AyarlarAc");
        Assert.Contains("Menu_Ayar/Text_SesYuzde", ekran);
        Assert.True(Nesne("Menu_ArkaPlan").activeSelf);
        ekran = Calistir("tap UIAyarlar.AnaMenuyeDon");
        Assert.Contains("Menu_Ana/SINGLEPLAYER", ekran);
        // Each open plays ButonClick and each return plays GeriDonButonClick: six clips for three
        // round trips.
        Assert.Equal(new[] { "ButonClick", "GeriDonButonClick", "ButonClick", "GeriDonButonClick", "ButonClick", "GeriDonButonClick" }, Calinan());
        Assert.False(Konsol.Calistir("tap UIAnaMenu.OyundanCik"));
    }

    [Fact]
    public void AyarlarKaydedilirVeSesKaynaklarinaUygulanir()
    {
        // The printed percents expect 95 for sound after one raise and one lower, and 90 for music
        // after two lowers.
        string ekran = Calistir("tap UIAnaMenu.AyarlarAc", "tap UIAyarlar.SesDurumunuArttir", "tap UIAyarlar.SesDurumunuAzalt",
            "tap UIAyarlar.MuzikDurumunuAzalt", "tap UIAyarlar.MuzikDurumunuAzalt", "tap UIAyarlar.Dildegistir -2", "tap UIAyarlar.AtakDurumunuDegistir 0");
        Assert.Contains("Text_SesYuzde: %95", ekran);
        Assert.Contains("Text_MuzikYuzde: %90", ekran);
        Assert.Contains("Dil3: ESPANOL", ekran);
        Assert.Contains("AUTO ATTACK OFF", ekran);
        // The music AudioSource volume follows the 90 percent as 0.9.
        Assert.Equal(0.9f, Nesne("Muzik").GetComponent<AudioSource>().volume, 3);
        // MuzikDurumunuDegistir switches music between %0 and %100.
        ekran = Calistir("tap UIAyarlar.Dildegistir -1", "tap UIAyarlar.MuzikDurumunuDegistir");
        Assert.Contains("Dil0: ENGLISH", ekran);
        Assert.Contains("Text_MuzikYuzde: %0", ekran);
        Assert.Contains("Text_MuzikYuzde: %100", Calistir("tap UIAyarlar.MuzikDurumunuDegistir"));
        // A language picked by its own index changes the language, not the sound level.
        ekran = Calistir("tap UIAyarlar.Dildegistir 2");
        Assert.Contains("Dil2: DEUTSCH", ekran);
        Assert.Contains("Text_SesYuzde: %95", ekran);
        // The next start reads them back.
        PlayerPrefs.FilePath = Prefs;
        Engine.LoadScene("AnaMenu");
        ekran = Calistir("wait 0.1", "tap UIAnaMenu.AyarlarAc");
        Assert.Contains("Text_SesYuzde: %95", ekran);
        // The reloaded menu's sound source takes the saved 95 percent as volume 0.95.
        Assert.Equal(0.95f, Bul<MenuSesleri>().GetComponent<AudioSource>().volume, 3);
    }

    [Fact]
    public void StoreAlVeKusan()
    {
        // Starts with 400 gold; weapon 4 is listed as EQUIP before any purchase.
        PlayerPrefs.SetInt(UIStore.PREF_ALTIN_SAYISI, 400);
        Engine.LoadScene("AnaMenu");
        string ekran = Calistir("wait 0.1", "tap UIAnaMenu.StoreAc");
        Assert.Contains("altMenu_Weapons/SilahSatinAl4: EQUIP", ekran);
        Assert.Contains("AltinSayisi: 400", ekran);
        // Buying weapon 0 takes gold from 400 to 250, saves 0 as the primary weapon and shows
        // Silah0 on StoreOyuncu.
        ekran = Calistir("tap UIStore.SilahDegistir 0");
        Assert.Contains("AltinSayisi: 250", ekran);
        Assert.Contains("SilahSatinAl0: EQUIP", ekran);
        Assert.Equal(0, PlayerPrefs.GetInt(OyuncuSilahKontrol.PREF_BIRINCIL_SILAH_NO, -1));
        Assert.True(Nesne("StoreOyuncu").transform.FindChild("Silah0").gameObject.activeSelf);
        // With 250 gold, weapon 5 plays the back sound and stays at BUY, so nothing is bought.
        Calistir("tap UIStore.SilahDegistir 5");
        Assert.Equal("GeriDonButonClick", Calinan().Last());
        Assert.Contains("SilahSatinAl5: BUY", Calistir());

        ekran = Calistir("tap UIStore.AltMenuSec 0", "tap UIStore.KatakterKostumDegistir 1");
        Assert.Contains("KiyafetSatinAl: BUY", ekran);
        Assert.Contains("KiyafetFiyat: 100", ekran);
        // Costume 1 costs 100: buying it takes gold from 250 to 150 and saves 0 under
        // PREF_OYUNCU_KIYAFET.
        ekran = Calistir("tap UIStore.KarakterSatinAlOnClick");
        Assert.Contains("KiyafetSatinAl: EQUIPED", ekran);
        Assert.Contains("AltinSayisi: 150", ekran);
        Assert.Equal(0, PlayerPrefs.GetInt(UIStore.PREF_OYUNCU_KIYAFET, -1));
        // Back to the default look: it is saved, and its button buys nothing.
        ekran = Calistir("tap UIStore.KatakterKostumDegistir -1", "tap UIStore.KarakterSatinAlOnClick");
        Assert.Contains("KiyafetSatinAl: EQUIPED", ekran);
        Assert.Contains("AltinSayisi: 150", ekran);
        Assert.Equal(-1, PlayerPrefs.GetInt(UIStore.PREF_OYUNCU_KIYAFET, 0));

        // Gold goes from 150 to 0 across the perk and ammunition taps; perk 2 ends up EQUIPED
        // while ammunition 3 is still BUY.
        ekran = Calistir("tap UIStore.AltMenuSec 2", "tap UIStore.PerkSecButon 2");
        Assert.Contains("PerkSatinAl2: EQUIPED", ekran);
        ekran = Calistir("tap UIStore.AltMenuSec 3", "tap UIStore.AmmunationSecButon 3");
        Assert.Contains("AmmunationSatinAl3: BUY", ekran);
        Assert.Contains("AltinSayisi: 0", ekran);
        // The StoreOyuncu model keeps turning while the store is open.
        Quaternion once = Nesne("StoreOyuncu").transform.rotation;
        Calistir("wait 0.5");
        Assert.NotEqual(once, Nesne("StoreOyuncu").transform.rotation);
    }

    [Fact]
    public void AcikHaritaOyunuBaslatirKilitliReddedilir()
    {
        // Map 1 is locked at first: the tap plays the back sound and the scene stays AnaMenu.
        Calistir("tap UIAnaMenu.TekOyunculuAc", "tap UITekOyunculu.HaritaSec 1", "wait 1.5");
        Assert.Equal("AnaMenu", Engine.ActiveScene);
        Assert.Equal("GeriDonButonClick", Calinan().Last());
        // Saving level 3 for map 0 under PREF_HARITADA_KALINAN_LEVEL plus the map index is enough
        // for map 1 to open single player.
        PlayerPrefs.SetInt(HaritaYoneticisi.PREF_HARITADA_KALINAN_LEVEL + "0", 3);
        Calistir("tap UITekOyunculu.HaritaSec 1", "wait 1.5");
        Assert.Equal("TekOyunculu", Engine.ActiveScene);
        Assert.Equal(OyunDurumKontrol.OyunMod.SINGLEPLAYER, OyunDurumKontrol.OYUN_MOD);
        Assert.Equal(1, UITekOyunculu.SECILEN_HARITA_NO);
    }

    [Fact]
    public void BannerHerAcilistaGecisReklamiAltincida()
    {
        Assert.Contains("[ad] banner shown", Cikti.ToString());
        // The constructor's load already showed the banner; four more loads bring no interstitial,
        // and the sixth load in all shows one after 0.1 s.
        for (int i = 0; i < 4; i++) { Engine.LoadScene("AnaMenu"); Engine.Step(); }
        Assert.DoesNotContain("interstitial", Cikti.ToString());
        Engine.LoadScene("AnaMenu");
        Konsol.Calistir("wait 0.1");
        Assert.Contains("[ad] interstitial shown", Cikti.ToString());
        // Starting a map from the menu hides the banner.
        foreach (var s in new[] { "tap UIAnaMenu.TekOyunculuAc", "tap UITekOyunculu.HaritaSec 0", "wait 1.5" }) Konsol.Calistir(s);
        Assert.Contains("[ad] banner hidden", Cikti.ToString());
    }

    [Fact]
    public void KucukParcalar()
    {
        // The menu keeps the screen from sleeping.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        var arkaPlan = Nesne("Menu_ArkaPlan").transform;
        // After 3 s the background has passed x 4.9 and it keeps moving right; the title sits at y
        // 5.
        Calistir("wait 3");
        float x = arkaPlan.position.x;
        Assert.True(x > 4.9f, "the background slid to its target");
        Assert.True(Calistir("wait 1") != null && arkaPlan.position.x > x, "and keeps going");
        Assert.Equal(5f, Nesne("Baslik").transform.position.y, 1);

        // The error and loading menus print their message while open and drop it once closed.
        Assert.Contains("Menu_Hata/Mesaj: OOPS", Calistir("tap UIHataMenu.HataMenuAc OOPS"));
        Assert.DoesNotContain("OOPS", Calistir("tap UIHataMenu.Kapat"));
        Assert.Contains("Menu_Yukleme/YuklemeText: Connecting", Calistir("tap UIYuklemeMenusu.YuklemeBaslat Connecting"));
        Assert.DoesNotContain("Connecting", Calistir("tap UIYuklemeMenusu.YuklemeBitir"));
    }
}
