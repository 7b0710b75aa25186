using System;
using System.IO;
using System.Linq;
using OyunHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does (its scenes, "AnaMenu" first) and drives it with typed lines;
/// "wait" runs the frames at once. Every test ends with no exception thrown by the game's scripts.
/// </summary>
public abstract class OyunTesti : IDisposable
{
    protected readonly StringWriter Cikti = new StringWriter();
    protected readonly Konsol Konsol;
    readonly TextWriter eskiCikti = Console.Out;
    protected readonly string Prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "oyun-test-" + Guid.NewGuid().ToString("N") + ".txt");

    static OyunTesti() { Konsol.SahneleriKaydet(); }

    protected OyunTesti()
    {
        Console.SetOut(Cikti);
        PlayerPrefs.FilePath = Prefs;
        UnityEngine.Random.InitState(7);
        Engine.Errors.Clear();
        Engine.QuitRequested = false;
        OyunDurumKontrol.OYUN_MOD = OyunDurumKontrol.OyunMod.SINGLEPLAYER;
        OyunDurumKontrol.OYUN_DURUM = OyunDurumKontrol.OyunDurum.MENU;
        UITekOyunculu.SECILEN_HARITA_NO = -1;
        foreach (var liste in new[] { CanavarDeposu.Zombiler, CanavarDeposu.Yetiler, CanavarDeposu.Astrolar, CanavarDeposu.Skeletonlar }) liste.Clear();
        // As in a new program: no monsters left listed from an earlier test's scene.
        CanavarGenarator.BuLevelinZombileri.Clear();
        CanavarGenarator.BuLevelinZombileriTransform.Clear();
        Konsol = new Konsol(Cikti, Engine.Step);
        Engine.LoadScene("AnaMenu");
        Engine.Step();
    }

    /// <summary>Runs the lines, then returns the printed screen.</summary>
    protected string Calistir(params string[] satirlar)
    {
        foreach (var s in satirlar) Konsol.Calistir(s);
        Cikti.GetStringBuilder().Clear();
        Konsol.Goster();
        return Cikti.ToString();
    }

    protected static T Bul<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static GameObject Nesne(string ad) { return GameObject.Find(ad); }

    /// <summary>Starts single player on a map, as the menu does.</summary>
    protected string TekOyunculuBaslat(int harita = 0)
    {
        return Calistir("tap UIAnaMenu.TekOyunculuAc", "tap UITekOyunculu.HaritaSec " + harita, "wait 1.5");
    }

    protected static GameObject[] AktifCanavarlar()
    {
        return CanavarGenarator.BuLevelinZombileriTransform.Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();
    }

    /// <summary>Waits for the wave's first monster and puts it at that place, facing the player.</summary>
    protected Transform CanavarKoy(Vector3 yer, string tur = null, bool dursun = true)
    {
        for (int i = 0; i < 200; i++)
        {
            var canavar = AktifCanavarlar().FirstOrDefault(c => tur == null || c.name.StartsWith(tur));
            if (canavar != null)
            {
                canavar.transform.position = yer;
                canavar.transform.LookAt(Vector3.zero);
                if (dursun) canavar.GetComponent<ZombiOzellikler>().HareketHizi = 0;
                return canavar.transform;
            }
            Konsol.Calistir("wait 0.1");
        }
        throw new Xunit.Sdk.XunitException("no monster came out");
    }

    protected static float CanBari(Transform canavar) { return canavar.GetComponent<ZombiCanAI>().CanImage.fillAmount; }

    public virtual void Dispose()
    {
        Console.SetOut(eskiCikti);
        File.Delete(Prefs);
        Assert.Empty(Engine.Errors);
    }
}
