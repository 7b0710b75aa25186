/*
 * These tests drive both players through menus, rooms, the lobby and a networked game. They check
 * the state in this process (scene, room, static counters, objects found by name) and the text on
 * both screens. The first test runs with no other player. It connects, then retries against a port
 * with no server to check the error message and when it appears. The others use OdaKuran and Katil
 * to put both players in one room. They then check the map choice, join and create failures, lobby
 * names, chat and ready states, and finally a full game: movement sync, monster spawns, death,
 * respawn and restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// Connecting, rooms, the lobby and networked play.
public class CokOyunculuTestleri : CokOyunculuTesti
{
    [Fact]
    public void BaglanirSunucuYoksaHataVerir()
    {
        // The loading text shows at once after the tap, and the multiplayer menu must appear
        // within 2 s.
        Assert.Contains("YuklemeText: Connecting", Ben("tap UIAnaMenu.CokOyunculuAc"));
        Assert.Contains("AltMenu_SecmeButonlari/CREATEGAME: CREATE GAME", BenBekle("Menu_CokOyunculu", 2));
        Assert.Equal(OyunDurumKontrol.OyunMod.MULTIPLAYER, OyunDurumKontrol.OYUN_MOD);
        PhotonNetwork.Disconnect();
        // Nothing listens on port 1, so the next connection attempt fails.
        System.Environment.SetEnvironmentVariable("PHOTON_SERVER", "127.0.0.1:1");
        string ekran = Calistir("tap UICokOyunculuMenu.AnaMenuyeDon", "tap UIAnaMenu.CokOyunculuAc", "wait 4.5");
        // The error must not be on screen after 4.5 s of waiting but must be there 0.6 s later,
        // which pins when it is shown.
        Assert.DoesNotContain("CAN NOT CONNECT", ekran);
        Assert.Contains("Menu_Hata/Mesaj: WE CAN NOT CONNECT TO SERVER.PLEASE CHECK YOUR INTERNET CONNECTION.", Calistir("wait 0.6"));
        Assert.False(PhotonNetwork.connected);
    }

    [Fact]
    public void AdlaKurulanOdayaAdlaKatilinirHaritaGelir()
    {
        // One arrow tap by the creator selects map 1. The joiner takes that number from the room,
        // and only Harita1 is built in its scene.
        using (var kuran = OdaKuran("Oda1", harita: 1))
        {
            Katil("Oda1");
            Assert.Equal("CokOyunculu", Engine.ActiveScene);
            Assert.Equal("Oda1", PhotonNetwork.room.name);
            Assert.Equal(2, PhotonNetwork.room.playerCount);
            Assert.Equal(1, UITekOyunculu.SECILEN_HARITA_NO);
            Assert.True(Nesne("Harita1") != null && Nesne("Harita0") == null);
        }
    }

    [Fact]
    public void KatilmaVeKurmaHatalari()
    {
        using (var kuran = OdaKuran("Oda1"))
        {
            // The room name "Yok" does not exist, so the join fails. Creating "Oda1" again fails
            // because that name is taken, and a random join then finds Oda1.
            Ben("tap UIAnaMenu.CokOyunculuAc", "wait 0.5", "tap UICokOyunculuMenu.OyunaKatilMenuAc", "type katinacakOda Yok", "tap UICokOyunculuMenu.OyunaKatil");
            Assert.Contains("Menu_Hata/Mesaj: THERE IS NO GAME AVAIBLE.", BenBekle("Menu_Hata", 6));
            Ben("tap UIHataMenu.Kapat", "tap UICokOyunculuMenu.OyunKurMenuAc", "type OyunAdi Oda1", "tap UICokOyunculuMenu.OyunKur");
            Assert.Contains("Menu_Hata/Mesaj: GAME CREATING FAILED.", BenBekle("Menu_Hata", 6));
            Ben("tap UIHataMenu.Kapat", "tap UICokOyunculuMenu.RastgeleOyunaKatil");
            BenBekle("Menu_MultiplayerGiris", 3);
            Assert.Equal("Oda1", PhotonNetwork.room.name);
            // Created without touching the map arrows: only the first map is there.
            Assert.True(Nesne("Harita0") != null && Nesne("Harita1") == null && Nesne("Harita2") == null);
        }
        // The room is full now it is gone; with no open room a random join fails.
        PhotonNetwork.Disconnect();
        Engine.LoadScene("AnaMenu");
        Ben("wait 0.1", "tap UIAnaMenu.CokOyunculuAc", "wait 0.5", "tap UICokOyunculuMenu.RastgeleOyunaKatil");
        Assert.Contains("THERE IS NO GAME AVAIBLE.", BenBekle("Menu_Hata", 6));
        // The creator's side of a game made without touching the arrows.
        Ben("tap UIHataMenu.Kapat", "tap UICokOyunculuMenu.OyunKurMenuAc", "type OyunAdi Oda2", "tap UICokOyunculuMenu.OyunKur");
        BenBekle("Menu_MultiplayerGiris", 6);
        Assert.True(Nesne("Harita0") != null && Nesne("Harita1") == null && Nesne("Harita2") == null);
    }

    [Fact]
    public void LobiIsimlerHazirVeSohbet()
    {
        using (var kuran = OdaKuran("Lobi"))
        {
            // The chat line is sent before this player joins, yet it must show in this player's
            // chat after joining.
            kuran.Yaz("type GonderilecekText merhaba", "tap UIMultiplayerGiris.YaziGonder");
            Katil("Lobi");
            // The master's slot shows at once, not at its next announcement.
            string ekran = Ben("wait 0.1");
            // Player names carry a leading space, which gives the two spaces after the colon. The
            // same form " Player 2" is passed to HasarAl further down.
            Assert.Contains("OyuncuIsmi0:  Player 1", ekran);
            Assert.Contains("ChatText:  Player 1 : merhaba", ekran);
            BenBekle("OyuncuIsmi1:  Player 2");
            Ben("type GonderilecekText selam", "tap UIMultiplayerGiris.YaziGonder", "tap UIMultiplayerGiris.ChangeReadyState");
            // The creator's screen must show this player's name, chat line and ready state, while
            // its own slot is still not ready.
            ekran = kuran.Bekle("OyuncuReady1: READY");
            Assert.Contains("OyuncuIsmi1:  Player 2", ekran);
            Assert.Contains("Player 2 : selam", ekran);
            Assert.Contains("OyuncuNotReady0: NOT READY", ekran);
            kuran.Yaz("tap UIMultiplayerGiris.ChangeReadyState");
            // Once both players are ready, the game starts: both player objects are listed here,
            // and the creator's HUD shows 100.
            Assert.Contains("LevelGecisText: GET READY !", BenBekle("LevelGecisText: GET READY !"));
            Assert.Equal(2, Referanslar.OYUNCULAR.Count);
            Assert.Contains("Menu_Oyun/CAN_TEXT: 100", kuran.Ekran());
            Ben("tap UIMultiplayerGiris.AnaMenuyeDon", "wait 0.2");
            Assert.Equal("AnaMenu", Engine.ActiveScene);
        }
    }

    [Fact]
    public void AgUzerindenOyun()
    {
        // These values go into this process's prefs only; the other player's file holds just the
        // map-level entry written by OdaKuran.
        PlayerPrefs.SetInt(OyuncuSilahKontrol.PREF_BIRINCIL_SILAH_NO, 2);
        PlayerPrefs.SetInt(OyuncuSilahKontrol.PREF_EL_BOMBASI, 5);
        using (var kuran = OdaKuran("Ag"))
        {
            Katil("Ag");
            Ben("tap UIMultiplayerGiris.ChangeReadyState");
            kuran.Bekle("OyuncuReady1: READY");
            kuran.Yaz("tap UIMultiplayerGiris.ChangeReadyState");
            BenBekle("Menu_Oyun/CAN_TEXT: 100");
            // Allows up to 2 s for the other player's copy to appear in this scene.
            for (int i = 0; i < 20 && Referanslar.OYUNCULAR.Count < 2; i++) Ben("wait 0.1");
            // isMine picks this player's own object, and the remaining entry is the other's.
            // Single throws unless there is exactly one of each.
            var benim = Referanslar.OYUNCULAR.Single(t => t.GetComponent<PhotonView>().isMine);
            var onun = Referanslar.OYUNCULAR.Single(t => t != benim);
            // The HUD shows this player's own shotgun and grenades, not the other's pistol.
            Assert.Matches("Text_Sarjor: [0-8]/8[^0-9].*Text_ElBombasi: 105", Ben("wait 0.5").Replace("\n", " "));
            // Each copy is named and tagged after its owner, on both machines.
            foreach (string ekran in new[] { Ben("wait 0.1"), kuran.Ekran() })
            {
                Assert.Contains(" Player 1/Isim:  Player 1", ekran);
                Assert.Contains(" Player 2/Isim:  Player 2", ekran);
            }

            Vector3 once = onun.position;
            // The other player holds its move input for 1 s and then releases it. Its screen is
            // read as a sync point, so this player's 1 s wait starts after the move ran there.
            kuran.Yaz("set UIOyunIci.POZISYON_BUTON 0 0 1", "wait 1", "set UIOyunIci.POZISYON_BUTON 0 0 0");
            kuran.Ekran();
            Ben("wait 1");
            // The other player's copy here must have moved more than 2.5 units.
            Assert.True(Vector3.Distance(once, onun.position) > 2.5f, "the other player's position follows its owner");

            // Each pooled monster is listed once here too, and comes out at the master's spawn point:
            // a second later its copy, following the master's, is still nearest that point.
            var noktalar = GameObject.FindGameObjectsWithTag("ZombiNoktalari").Select(n => n.transform.position).ToList();
            // Maps a transform to the spawn point nearest to it.
            System.Func<Transform, Vector3> nokta = t => noktalar.OrderBy(n => Vector3.Distance(n, t.position)).First();
            var cikis = new System.Collections.Generic.Dictionary<Transform, (Vector3 nokta, float zaman)>();
            var denetlenen = new System.Collections.Generic.HashSet<Transform>();
            // Polls for up to 150 × 0.1 s. Each active monster not named Astro records its nearest
            // spawn point and the time it was first seen. Once it has been out for at least 1 s,
            // it is checked once: its nearest point must be unchanged. Polling stops after three
            // monsters are checked.
            for (int i = 0; i < 150 && denetlenen.Count < 3; i++)
            {
                Ben("wait 0.1");
                foreach (var c in AktifCanavarlar().Select(c => c.transform).Where(c => !c.name.StartsWith("Astro")))
                {
                    if (!cikis.ContainsKey(c)) cikis[c] = (nokta(c), Time.time);
                    else if (Time.time - cikis[c].zaman >= 1 && denetlenen.Add(c)) Assert.Equal(cikis[c].nokta, nokta(c));
                }
            }
            Assert.Equal(3, denetlenen.Count);
            Assert.Equal(new[] { 6, 4, 4, 4 }, new[] { CanavarDeposu.Zombiler.Count, CanavarDeposu.Yetiler.Count, CanavarDeposu.Astrolar.Count, CanavarDeposu.Skeletonlar.Count });
            var canavar = cikis.Keys.First();
            // The first recorded monster must be within 20 units of the origin.
            Assert.True(Vector3.Distance(canavar.position, Vector3.zero) < 20, "the master's monster came out here too");

            // This player dies; its camera follows the other, and it comes back at the end of the level.
            benim.GetComponent<PhotonView>().RPC("DarbeAl", PhotonTargets.All, 200f);
            Ben("wait 0.2");
            Assert.Single(Referanslar.OYUNCULAR);
            Assert.Same(onun, Bul<OyuncuKameraTakip>().oyuncuTransform);
            // Each pass deals three hits of 7 to every active monster, credited to " Player 2",
            // then waits 0.1 s. The loop ends when this player is listed again, or after 300
            // passes.
            for (int i = 0; i < 300 && Referanslar.OYUNCULAR.Count < 2; i++)
            {
                foreach (var c in AktifCanavarlar())
                    for (int k = 0; k < 3; k++) c.GetComponent<ZombiCanAI>().HasarAl(7, " Player 2");
                Ben("wait 0.1");
            }
            Assert.Equal(2, Referanslar.OYUNCULAR.Count);
            // The creator's HUD must show level 2 by the time this player is back.
            Assert.Contains("Text_SuankiLevel: 2", kuran.Ekran());
            // The kills this player made are counted here (the other may have shot some too).
            Assert.InRange(OyunIciStaticDegiskenler.OldurulenZombi + OyunIciStaticDegiskenler.OldurulenYeti + OyunIciStaticDegiskenler.OldurulenAstro + OyunIciStaticDegiskenler.OldurulenSkeleton, 1, 4);

            // Both dead: the scene starts again, with the lobby.
            foreach (var oyuncu in Referanslar.OYUNCULAR.ToList()) oyuncu.GetComponent<PhotonView>().RPC("DarbeAl", PhotonTargets.All, 200f);
            // Both players must be back in the lobby within 3 s.
            BenBekle("Menu_MultiplayerGiris", 3);
            kuran.Bekle("Menu_MultiplayerGiris", 3);
        }
    }
}
