/*
 * Plays the TekOyunculu scene through the console and checks waves, movement, the end screen and
 * store choices carried into play. Monsters are killed by calling HasarAl three times with 7
 * points, and progress is read from the printed HUD. Static counters and PlayerPrefs carry results
 * out of a round, so later assertions read them directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The game scene in single player.
public class OyunTestleri : OyunTesti
{
    [Fact]
    public void DalgalarSeviyeSeviyeGelirSonundaHayattaKalinir()
    {
        string ekran = TekOyunculuBaslat();
        // The start messages run GET READY, then HERE THEY COME after 3 s, then LEVEL 1 after 2
        // more seconds.
        Assert.Contains("LevelGecisText: GET READY !", ekran);
        Assert.Contains("LevelGecisText: HERE THEY COME !", Calistir("wait 3"));
        ekran = Calistir("wait 2");
        Assert.Contains("LevelGecisText: LEVEL 1", ekran);
        // The first level pools 6 zombies and 4 skeletons.
        Assert.Equal(6, CanavarDeposu.Zombiler.Count);
        Assert.Equal(4, CanavarDeposu.Skeletonlar.Count);
        var gorulen = new System.Collections.Generic.List<string>();
        var noktalar = GameObject.FindGameObjectsWithTag("ZombiNoktalari").Select(n => n.transform.position).ToList();
        bool yariDolu = false;
        // Polls every 0.5 s, up to 200 times, until the result text is set; every active monster
        // is logged and killed on the spot.
        for (int t = 0; t < 200 && UIOyunBitis.instance.Text_Sonuc.text == ""; t++)
        {
            Konsol.Calistir("wait 0.5");
            foreach (var canavar in AktifCanavarlar())
            {
                var can = canavar.GetComponent<ZombiCanAI>();
                // Killed at once, so each one in this level's list is a new spawn.
                gorulen.Add(canavar.name);
                // Every spawn except Astro must appear within 1.5 units of a ZombiNoktalari point.
                if (!canavar.name.StartsWith("Astro"))
                    Assert.Contains(noktalar, n => Vector3.Distance(n, canavar.transform.position) < 1.5f);
                for (int i = 0; i < 3; i++) can.HasarAl(7, "Player");
            }
            // Reads the HUD after each round of kills to catch a 2/4 progress reading.
            yariDolu |= Calistir().Contains("LevelIlerlemeDurumu: 2/4");
        }
        Assert.True(yariDolu, "the progress text counted kills");
        // Three levels of 4, 5 and 8 monsters make 17 spawns, which cover all four kinds.
        Assert.Equal(4 + 5 + 8, gorulen.Count);
        Assert.Equal(new[] { "Astro", "Skeleton", "Yeti", "Zombi" }, gorulen.Select(g => g.Replace("(Clone)", "")).Distinct().OrderBy(s => s));
        ekran = Calistir();
        Assert.Contains("Menu_OyunbitisSingle/Text_Sonuc: YOU HAVE SURVIVED", ekran);
        // Only the 6 zombies among them count toward this total.
        Assert.Contains("Text_OldurulenZombi: 6", ekran);
    }

    [Fact]
    public void DepodaBosCanavarYoksaDalgaOnsuzSurer()
    {
        TekOyunculuBaslat();
        // With every pooled zombie already active none is free, so the waves pass without zombies:
        // level 2 arrives after three other kills and no zombie kills.
        foreach (var zombi in CanavarDeposu.Zombiler) zombi.gameObject.SetActive(true);
        string ekran = "";
        for (int t = 0; t < 60 && !ekran.Contains("Text_SuankiLevel: 2"); t++)
        {
            foreach (var canavar in AktifCanavarlar())
                for (int i = 0; i < 3; i++) canavar.GetComponent<ZombiCanAI>().HasarAl(7, "Player");
            ekran = Calistir("wait 0.5");
        }
        Assert.Contains("Text_SuankiLevel: 2", ekran);
        Assert.Equal(3, OyunIciStaticDegiskenler.OldurulenYeti + OyunIciStaticDegiskenler.OldurulenAstro + OyunIciStaticDegiskenler.OldurulenSkeleton);
        Assert.Equal(0, OyunIciStaticDegiskenler.OldurulenZombi);
    }

    static GameObject Oyuncu() { return Referanslar.OYUNCULAR[0].gameObject; }

    [Fact]
    public void HareketKosmaAnimasyonSesVeKamera()
    {
        TekOyunculuBaslat();
        var oyuncu = Oyuncu().transform;
        var anim = oyuncu.FindChild("AnimatorObjesi").GetComponent<Animator>();
        var adimlar = oyuncu.FindChild("HareketAudi").GetComponent<AudioSource>();
        // Joystick forward for 1 s moves 4 units, toward -x and -z as seen from the camera offset
        // (10, 15, 10).
        Calistir("set UIOyunIci.POZISYON_BUTON 0 0 1", "wait 1");
        Assert.Equal(4f, Vector3.Distance(Vector3.zero, oyuncu.position), 1);
        Assert.True(oyuncu.position.x < -3 && oyuncu.position.z < -1.5f, "the joystick moves the player along the view");
        Assert.True(anim.GetBool("WalkForward"));
        Assert.Contains(adimlar.Played, c => c.name == "Asfalt_Yurume");
        Vector3 once = oyuncu.position;
        // Running doubles the speed, so 8 units in one second, and it switches the animator from
        // walk to run.
        Calistir("set UIOyunIci.KOSMA_BASILI true", "wait 1");
        Assert.Equal(8f, Vector3.Distance(once, oyuncu.position), 1);
        Assert.True(anim.GetBool("RunForwad") && !anim.GetBool("WalkForward"));
        Assert.Contains(adimlar.Played, c => c.name == "Asfalt_Kosma");
        Calistir("set UIOyunIci.KOSMA_BASILI false", "set UIOyunIci.POZISYON_BUTON 0 0 0", "wait 1");
        Assert.False(anim.GetBool("RunForwad") || anim.GetBool("WalkForward"));
        Assert.True(Vector3.Distance(Camera.main.transform.position, oyuncu.position + new Vector3(10, 15, 10)) < 0.5f, "the camera follows");

        // Walking toward +z, the player stops at the wall whose south face is at z 7.5.
        oyuncu.position = Vector3.zero;
        // The input (0.866, 0, -0.5) is expected to come out as straight +z movement, with x
        // staying at 0.
        Calistir("set UIOyunIci.POZISYON_BUTON 0.866 0 -0.5", "wait 3");
        Assert.InRange(oyuncu.position.z, 6.9f, 7.1f);
        Assert.Equal(0f, oyuncu.position.x, 1);
    }

    [Fact]
    public void BitisEkraniAltiniVeLeveliSaklar()
    {
        TekOyunculuBaslat();
        // The 1.5 s walk is expected to pick up 3 gold, which the end screen shows and PlayerPrefs
        // keeps.
        Calistir("set UIOyunIci.POZISYON_BUTON 0 0 1", "wait 1.5", "set UIOyunIci.POZISYON_BUTON 0 0 0");
        var can = Oyuncu().GetComponent<OyuncuColliderKontrol>();
        can.DarbeAl(100);
        // A further hit after the killing one must not raise a script error, which Dispose checks.
        can.DarbeAl(10);
        string ekran = Calistir("wait 0.1");
        Assert.Contains("Text_Sonuc: YOU ARE DEAD", ekran);
        Assert.Contains("Text_ToplanilanAltin: 3", ekran);
        Assert.Contains("Text_OldurulenZombi: 0", ekran);
        Assert.Equal(3, PlayerPrefs.GetInt(UIStore.PREF_ALTIN_SAYISI, -1));
        ekran = Calistir("tap UIOyunBitis.AnaMenuyeDon", "wait 0.1", "tap UIAnaMenu.TekOyunculuAc");
        Assert.Equal("AnaMenu", Engine.ActiveScene);
        // Back on the menu, map 0 shows Level 1 and the store shows the saved 3 gold.
        Assert.Contains("HaritaLevel0: Level 1", ekran);
        Assert.Contains("AltinSayisi: 3", Calistir("tap UITekOyunculu.AnaMenuyeDon", "tap UIAnaMenu.StoreAc"));
    }

    [Theory]
    [InlineData(0, "Text_Sarjor: 30/30")]
    [InlineData(1, "Text_Sarjor: 30/30")]
    [InlineData(2, "CAN_TEXT: 150")]
    [InlineData(3, "Text_Sarjor: 45/45")]
    public void StoreSecimleriOyuncudaGecerli(int perk, string hud)
    {
        // Every row uses weapon 1 and costume 2. Perk 0 raises weapon 1's range from 20 to 24 and
        // the camera x from 10 to 12; perk 1 raises walk speeds by a quarter (4 to 5, 3 to 3.75);
        // perk 2 gives 150 health; perk 3 gives a 45-round magazine instead of 30.
        PlayerPrefs.SetInt(OyuncuSilahKontrol.PREF_BIRINCIL_SILAH_NO, 1);
        PlayerPrefs.SetInt(UIStore.PREF_OYUNCU_KIYAFET, 2);
        PlayerPrefs.SetInt(UIStore.PREF_SECILEN_PERK, perk);
        Assert.Contains(hud, TekOyunculuBaslat());
        var oyuncu = Oyuncu().transform;
        Assert.True(oyuncu.FindChild("Silah1").gameObject.activeSelf && !oyuncu.FindChild("Silah4").gameObject.activeSelf);
        Assert.True(oyuncu.FindChild("Kiyafet2").gameObject.activeSelf && !oyuncu.FindChild("Kiyafet0").gameObject.activeSelf);
        var silah = oyuncu.GetComponent<OyuncuSilahKontrol>();
        Assert.Equal(perk == 0 ? 24f : 20f, silah.SilahMenzil[1], 3);
        Assert.Equal(perk == 0 ? 12f : 10f, Bul<OyuncuKameraTakip>().kameraBaslangicPozisyonu.x, 3);
        Assert.Equal(perk == 1 ? 5f : 4f, silah.SilahaGoreYurumeHizi[4]);
        Assert.Equal(perk == 1 ? 3.75f : 3f, silah.SilahaGoreYurumeHizi[1]);
    }

    [Fact]
    public void YalnizSecilenHaritaVeOnunYollari()
    {
        // Map 2 is unlocked, but starting map 1 loads only Harita1.
        PlayerPrefs.SetInt(HaritaYoneticisi.PREF_HARITADA_KALINAN_LEVEL + "2", 3);
        TekOyunculuBaslat(1);
        Assert.True(Nesne("Harita1") != null && Nesne("Harita0") == null && Nesne("Harita2") == null);
        // Uses the scene's Seeker, or adds one to GENEL_SCRIPTLER if there is none.
        var yol = Bul<Seeker>() ?? Nesne("GENEL_SCRIPTLER").AddComponent<Seeker>();
        // A path from z 4 to z 12 must keep out of the band near z 8 within |x| 4 and pass outside
        // |x| 4.2.
        var p = yol.StartPath(new Vector3(0, 0, 4), new Vector3(0, 0, 12), null);
        Assert.False(p.error);
        Assert.DoesNotContain(p.vectorPath, v => Mathf.Abs(v.x) < 4f && Mathf.Abs(v.z - 8) < 1);
        Assert.Contains(p.vectorPath, v => Mathf.Abs(v.x) > 4.2f);
    }
}
