/*
 * Drives single-player rounds through typed console lines and checks shooting, blasts, hits and
 * pickups by reading the printed HUD text and the monsters' health bars. Each test starts play
 * with TekOyunculuBaslat, pins a monster with CanavarKoy, then moves time forward with wait lines.
 * Several tests set AUTO_SALDIR to 0 first, so shots happen only while the test holds
 * ATES_EDILIYOR_BUTON. Damage is read from CanBari, the fill amount of the monster's health image,
 * where 1 is full.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// Shots, blasts, hits and pickups through the physics stand-in.
public class FizikTestleri : OyunTesti
{
    static OyuncuSilahKontrol Silah() { return Referanslar.OYUNCULAR[0].GetComponent<OyuncuSilahKontrol>(); }

    [Fact]
    public void OtomatikAtesYalnizOndekiCanavaraVeSarjor()
    {
        TekOyunculuBaslat();
        // With auto attack at its default, a monster behind the player at z -6 draws no shots: the
        // magazine stays 12/12 and its bar stays full.
        var canavar = CanavarKoy(new Vector3(0, 0, -6));
        Assert.Contains("Text_Sarjor: 12/12", Calistir("wait 0.5"));
        Assert.Equal(1f, CanBari(canavar));
        // Moved in front to z 6, the same monster is fired on, so the magazine count drops and its
        // bar falls below 1.
        canavar.position = new Vector3(0, 0, 6);
        string ekran = Calistir("wait 0.5");
        Assert.DoesNotContain("Text_Sarjor: 12/12", ekran);
        Assert.True(CanBari(canavar) < 1f, "the pistol's shots lowered its health bar");
    }

    [Fact]
    public void ElleAtesHizSarjorDegistirmeVeSilahDegisimi()
    {
        PlayerPrefs.SetInt("AUTO_SALDIR", 0);
        // Weapon 2 as primary gives an 8-round magazine, as the spawn HUD shows.
        PlayerPrefs.SetInt(OyuncuSilahKontrol.PREF_BIRINCIL_SILAH_NO, 2);
        // The magazines are full at spawn: the first shot goes off at once.
        Assert.Contains("Text_Sarjor: 8/8", TekOyunculuBaslat());
        // One 0.1 s press takes the magazine from 8 to 7, and the scene then holds five Mermi
        // clones from that single shot.
        Assert.Contains("Text_Sarjor: 7/8", Calistir("set UIOyunIci.ATES_EDILIYOR_BUTON true", "wait 0.1", "set UIOyunIci.ATES_EDILIYOR_BUTON false"));
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "Mermi(Clone)"));
        // The shotgun fires 60 a minute: one shot a second.
        Assert.Contains("Text_Sarjor: 5/8", Calistir("set UIOyunIci.ATES_EDILIYOR_BUTON true", "wait 2.05", "set UIOyunIci.ATES_EDILIYOR_BUTON false"));
        // The reload flag followed by 3.5 s of waiting refills the magazine to 8/8.
        Assert.Contains("Text_Sarjor: 8/8", Calistir("set UIOyunIci.SARJOR_DEGISTIR_BUTON true", "wait 3.5"));
        // The switch button moves to the secondary weapon with its own full 12-round magazine and
        // puts SilahIkonlari2 on the switch button; a second press comes back to weapon 2 at 8/8.
        string ekran = Calistir("set UIOyunIci.SILAH_DEGISTIR_BUTON true", "wait 0.1");
        Assert.Contains("Text_Sarjor: 12/12", ekran);
        Assert.Contains("SilahDegistirButonResmi: [1.00] SilahIkonlari2", ekran);
        Assert.Contains("Text_Sarjor: 8/8", Calistir("set UIOyunIci.SILAH_DEGISTIR_BUTON true", "wait 0.1"));
    }

    [Fact]
    public void SifirdaKendiligindenDoldurur()
    {
        PlayerPrefs.SetInt("AUTO_SALDIR", 0);
        TekOyunculuBaslat();
        // Two seconds of waiting, then 2.6 s of holding fire, empties the 12-round magazine to
        // 0/12; two more seconds with no reload press show it full again.
        Assert.Contains("Text_Sarjor: 0/12", Calistir("wait 2", "set UIOyunIci.ATES_EDILIYOR_BUTON true", "wait 2.6", "set UIOyunIci.ATES_EDILIYOR_BUTON false"));
        Assert.Contains("Text_Sarjor: 12/12", Calistir("wait 2"));
    }

    /// <summary>
    /// Each row fires one short burst at a zombie pinned at z 6 and expects its bar near the given
    /// value a second later: about 0.8 for weapon 4 and about 0.6 for weapon 1.
    /// </summary>
    [Theory]
    [InlineData(4, 0.8f)]
    [InlineData(1, 0.6f)]
    public void SilahaGoreHasar(int silah, float kalan)
    {
        PlayerPrefs.SetInt("AUTO_SALDIR", 0);
        PlayerPrefs.SetInt(OyuncuSilahKontrol.PREF_BIRINCIL_SILAH_NO, silah);
        TekOyunculuBaslat();
        var canavar = CanavarKoy(new Vector3(0, 0, 6), "Zombi");
        Calistir("set UIOyunIci.ATES_EDILIYOR_BUTON true", "wait 0.05", "set UIOyunIci.ATES_EDILIYOR_BUTON false", "wait 1");
        Assert.Equal(kalan, CanBari(canavar), 1);
    }

    [Theory]
    [InlineData(0, "ElBombasi")]
    [InlineData(3, "RPGRoket")]
    public void ElBombasiVeRoketPatlamasiCanavaraVurur(int cephane, string mermi)
    {
        // Ammunition slot 0 throws an ElBombasi and slot 3 fires an RPGRoket; in both cases the
        // blast should nearly empty the bar of a zombie three units ahead.
        PlayerPrefs.SetInt(UIStore.PREF_SECILEN_AMMUNATION, cephane);
        PlayerPrefs.SetInt("AUTO_SALDIR", 0);
        TekOyunculuBaslat();
        var canavar = CanavarKoy(new Vector3(0, 0, 3), "Zombi");
        string ekran = Calistir("set UIOyunIci.EL_BOMBASI_BUTON true", "wait 0.5");
        // One use leaves 99 shown, and the refill image is no longer at full right after.
        Assert.Contains("Text_ElBombasi: 99", ekran);
        Assert.DoesNotContain("AmmunationDolmaResmi: [1.00]", ekran);
        bool goruldu = false;
        // Polls up to 30 times at 0.1 s until a clone of the projectile appears; Calistir never
        // returns null here, so the first check only runs the wait inside the loop condition.
        for (int i = 0; i < 30 && !goruldu; i++) goruldu = Calistir("wait 0.1") != null && Nesne(mermi + "(Clone)") != null;
        Assert.True(goruldu);
        Calistir("wait 1");
        Assert.True(CanBari(canavar) < 0.1f, "the blast killed it");
        // Six more seconds bring the refill image back to full.
        Assert.Contains("AmmunationDolmaResmi: [1.00]", Calistir("wait 6"));
    }

    [Fact]
    public void CanavaraDegerekBelirenElBombasiPatlar()
    {
        PlayerPrefs.SetInt(UIStore.PREF_SECILEN_AMMUNATION, 0);
        PlayerPrefs.SetInt("AUTO_SALDIR", 0);
        TekOyunculuBaslat();
        var oyuncu = Referanslar.OYUNCULAR[0];
        var canavar = CanavarKoy(new Vector3(0, 0, 8), "Zombi");
        // The grenade is thrown while the zombie is still 8 units away.
        Calistir("set UIOyunIci.EL_BOMBASI_BUTON true", "wait 1.9");
        // Direction from the player to bullet spawn point 6, with y zeroed so the zombie is placed
        // on the ground plane 1.3 units out, in the grenade's way.
        Vector3 ileri = Bul<OyuncuSilahKontrol>().MermiDogusNoktalari[6].position - oyuncu.position;
        ileri.y = 0;
        canavar.position = oyuncu.position + ileri.normalized * 1.3f;
        Calistir("wait 0.5");
        Assert.True(CanBari(canavar) < 1f, "the grenade blew up against it");
    }

    [Fact]
    public void MayinVeC4()
    {
        // Slot 1 places a Mayin clone; the mine's Patlama child stays inactive while the zombie is
        // 8 units off.
        PlayerPrefs.SetInt(UIStore.PREF_SECILEN_AMMUNATION, 1);
        TekOyunculuBaslat();
        Calistir("set UIOyunIci.EL_BOMBASI_BUTON true", "wait 0.1");
        var mayin = Nesne("Mayin(Clone)");
        Assert.NotNull(mayin);
        var canavar = CanavarKoy(new Vector3(0, 0, 8), "Zombi");
        Calistir("wait 0.2");
        Assert.False(mayin.transform.FindChild("Patlama").gameObject.activeSelf);
        // Moved to 0.5 units from the origin, the zombie is nearly killed within 0.2 s.
        canavar.position = new Vector3(0, 0, 0.5f);
        Calistir("wait 0.2");
        Assert.True(CanBari(canavar) < 0.1f);
        Calistir("wait 1");

        PlayerPrefs.SetInt(UIStore.PREF_SECILEN_AMMUNATION, 2);
        // Slot 2 places a C4, and the shared count reads 98 after the mine's use.
        Assert.Contains("Text_ElBombasi: 98", Calistir("set UIOyunIci.EL_BOMBASI_BUTON true", "wait 0.1"));
        var c4 = Nesne("C4(Clone)");
        // A monster at (2, 0, 0) keeps full health until the PatlaButon tap sets the C4 off, and
        // after that the C4Buton child is hidden.
        var ikinci = CanavarKoy(new Vector3(2, 0, 0));
        Calistir("wait 0.5");
        Assert.Equal(1f, CanBari(ikinci));
        Calistir("tap C4.PatlaButon", "wait 1");
        Assert.True(CanBari(ikinci) < 0.1f);
        Assert.False(c4.transform.FindChild("C4Buton").gameObject.activeSelf);
    }

    [Fact]
    public void DarbelerCanDestegiVeOlum()
    {
        TekOyunculuBaslat();
        var oyuncu = Referanslar.OYUNCULAR[0];
        var zombi = CanavarKoy(new Vector3(0, 0, -1.2f), "Zombi");
        // A zombie 1.2 units behind the player takes the HUD from full to 90 within 0.1 s.
        Assert.Contains("CAN_TEXT: 90", Calistir("wait 0.1"));
        // The attack collider is live on every other tick of one second, so a hit lands every two.
        Calistir("wait 4");
        // Following the two-second rhythm, 4 more seconds add two 10-point hits: 90 becomes 70.
        // The zombie is then moved 50 units away so no further hit lands before the reading.
        zombi.position = new Vector3(50, 0, 50);
        string ekran = Calistir("wait 0.5");
        Assert.Contains("CAN_TEXT: 70", ekran);
        // The bar fill and the ring color both follow the lost health.
        Assert.True(Nesne("CAN_IMAGE").GetComponent<UnityEngine.UI.Image>().fillAmount < 0.85f);
        var renk = oyuncu.FindChild("CanImageDairesel").GetComponent<SpriteRenderer>().color;
        Assert.True(renk.r > 0.15f && renk.g < 0.85f, "the ring turns toward red");

        // A health pickup one unit above the player restores 20, from 70 back to 90.
        var destek = UnityEngine.Object.Instantiate(DestekManager.instance.canDestek, oyuncu.position + Vector3.up, Quaternion.identity);
        Assert.Contains("CAN_TEXT: 90", Calistir("wait 0.1"));
        // A pickup heals once: walking out and back in finds it gone.
        oyuncu.position += new Vector3(5, 0, 0);
        Calistir("wait 0.1");
        oyuncu.position -= new Vector3(5, 0, 0);
        Assert.Contains("CAN_TEXT: 90", Calistir("wait 0.1"));
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // shows the pickup was removed after use.
        Assert.True(destek == null);
        // A second pickup at 90 gives 100 rather than 110, so healing stops at the maximum.
        UnityEngine.Object.Instantiate(DestekManager.instance.canDestek, oyuncu.position + Vector3.up, Quaternion.identity);
        Assert.Contains("CAN_TEXT: 100", Calistir("wait 0.1"));

        // One Yeti hit within 0.1 s takes 20, from 100 to 80.
        var yeti = CanavarKoy(new Vector3(1.2f, 0, 0), "Yeti");
        Calistir("wait 0.1");
        yeti.position = new Vector3(50, 0, 50);
        Assert.Contains("CAN_TEXT: 80", Calistir("wait 0.1"));

        // 80 damage at 80 health brings the death screen and leaves the player list empty.
        oyuncu.GetComponent<OyuncuColliderKontrol>().DarbeAl(80);
        ekran = Calistir("wait 0.1");
        Assert.Contains("Text_Sonuc: YOU ARE DEAD", ekran);
        Assert.Empty(Referanslar.OYUNCULAR);
    }

    [Fact]
    public void TaretlerCanliCanavarlariIzler()
    {
        TekOyunculuBaslat();
        var canavar = CanavarKoy(new Vector3(0, 0, -8));
        // After 1.1 s with a monster behind at z -8, turret 0 is active and aimed within 5 degrees
        // of it.
        Calistir("wait 1.1");
        var taret = Referanslar.OYUNCULAR[0].FindChild("Taret0");
        Assert.True(taret.gameObject.activeSelf);
        Assert.True(Vector3.Angle(taret.forward, canavar.position - taret.position) < 5);
        // Turret 1 must not be active while only one monster is live.
        Assert.False(Referanslar.OYUNCULAR[0].FindChild("Taret1").gameObject.activeSelf && AktifCanavarlar().Length == 1);
        // Two 7-point hits from Player are expected to finish it; 6.5 s later the monster is
        // inactive and the turret has switched off.
        canavar.GetComponent<ZombiCanAI>().HasarAl(7, "Player");
        canavar.GetComponent<ZombiCanAI>().HasarAl(7, "Player");
        Calistir("wait 6.5");
        Assert.False(canavar.gameObject.activeSelf);
        Assert.False(taret.gameObject.activeSelf);
    }

    [Fact]
    public void KutuAltinVeEngeller()
    {
        PlayerPrefs.SetInt("AUTO_SALDIR", 0);
        TekOyunculuBaslat();
        var kutu = Nesne("Box");
        var altin = Nesne("Altin").transform;
        // The gold is expected to turn over time; the box is still visible at 0.5 s, hidden after
        // 19.5 s and removed from the scene after 21.5 s.
        Quaternion once = altin.rotation;
        Calistir("wait 0.5");
        Assert.NotEqual(once, altin.rotation);
        Assert.True(kutu.GetComponent<MeshRenderer>().enabled);
        Calistir("wait 19");
        Assert.False(kutu.GetComponent<MeshRenderer>().enabled);
        Calistir("wait 2");
        Assert.Null(Nesne("Box"));

        // The wall in front at z = 8 takes the bullets before their 0.3 s are over.
        Calistir("set UIOyunIci.ATES_EDILIYOR_BUTON true", "wait 0.05", "set UIOyunIci.ATES_EDILIYOR_BUTON false", "wait 0.25");
        Assert.Null(Nesne("Mermi(Clone)"));
    }
}
