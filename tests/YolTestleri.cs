/*
 * Runs single player and watches monsters walk to the player over the A* grid, reading each one's
 * current path by reflection. Every other active monster is killed at each step so that only the
 * tested one moves, and its paths are checked against the blocked band near z 8. A closed box of
 * added walls shows that a monster with no path gets none.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The monsters find their way to the player over the A* grid.
public class YolTestleri : OyunTesti
{
    [Theory]
    [InlineData("Zombi")]
    [InlineData("Yeti")]
    [InlineData("Skeleton")]
    [InlineData("Astro")]
    public void CanavarEngelinEtrafindanDolanipSaldirir(string tur)
    {
        PlayerPrefs.SetInt("AUTO_SALDIR", 0);
        TekOyunculuBaslat();
        // dursun false keeps the monster's move speed; it starts 14 units away, on the far side of
        // the band.
        var canavar = CanavarKoy(new Vector3(0, 0, 14), tur, dursun: false);
        var oyuncu = Referanslar.OYUNCULAR[0];
        bool yolEngeldenGecmez = true;
        for (int i = 0; i < 200 && Vector3.Distance(canavar.position, oyuncu.position) > 1.5f; i++)
        {
            Konsol.Calistir("wait 0.1");
            foreach (var diger in AktifCanavarlar().Where(c => c != canavar.gameObject))
                for (int k = 0; k < 3; k++) diger.GetComponent<ZombiCanAI>().HasarAl(7, "Player");
            // The movement script differs by kind, so the first one with a field named path is
            // used.
            var hareket = canavar.GetComponents<MonoBehaviour>().First(m => m.GetType().GetField("path") != null);
            var yol = (Path)hareket.GetType().GetField("path").GetValue(hareket);
            // Flags any waypoint within x ±3 and 0.5 units of z 8.
            if (yol != null) yolEngeldenGecmez &= !yol.vectorPath.Any(v => Mathf.Abs(v.x) < 3 && Mathf.Abs(v.z - 8) < 0.5f);
        }
        Assert.True(Vector3.Distance(canavar.position, oyuncu.position) <= 1.5f, tur + " reached the player");
        Assert.True(yolEngeldenGecmez, "its paths go around the wall");
        Calistir("wait 1.1");
        Assert.True(canavar.GetComponent<Animator>().GetBool("eat"), "and attacks in range");

        // Killed while walking, it stays where it fell.
        canavar.position = new Vector3(0, 0, -10);
        Calistir("wait 1");
        Assert.True(canavar.GetComponent<Animator>().GetBool("walk"));
        for (int k = 0; k < 3; k++) canavar.GetComponent<ZombiCanAI>().HasarAl(7, "Player");
        Vector3 dustugu = canavar.position;
        Calistir("wait 1.5");
        Assert.True(Vector3.Distance(dustugu, canavar.position) < 0.05f, "a dead monster stays where it fell");
    }

    [Fact]
    public void AstroIlkYolunBesteDordundeBelirir()
    {
        TekOyunculuBaslat();
        AstroHareket astro = null;
        for (int i = 0; i < 300 && astro == null; i++)
        {
            Konsol.Calistir("wait 0.05");
            astro = AktifCanavarlar().Select(c => c.GetComponent<AstroHareket>()).FirstOrDefault(a => a != null && a.path != null);
        }
        Assert.NotNull(astro);
        var yol = astro.path.vectorPath;
        // The Astro appears at the point four fifths along its first path, for example index 16 of
        // 20, far from the path's start, and MicroMale shows 2.1 s later.
        Assert.True(Vector3.Distance(yol[yol.Count * 4 / 5], astro.transform.position) < 0.5f);
        Assert.True(Vector3.Distance(yol[0], astro.transform.position) > 5);
        Assert.False(astro.MicroMale.activeSelf);
        Calistir("wait 2.1");
        Assert.True(astro.MicroMale.activeSelf);
    }

    [Fact]
    public void YoluOlmayanCanavarinYoluYok()
    {
        TekOyunculuBaslat();
        // Four walls at ±3 close a box around the origin, and the rescan takes them in, so a
        // zombie at (12, 0, 12) gets no path and stays more than 4 units away.
        foreach (var (x, z, en, boy) in new[] { (0f, 3f, 7f, 1f), (0f, -3f, 7f, 1f), (3f, 0f, 1f, 7f), (-3f, 0f, 1f, 7f) })
        {
            var duvar = new GameObject("Duvar") { layer = LayerMask.NameToLayer("Nesneler") };
            duvar.transform.position = new Vector3(x, 1, z);
            duvar.AddComponent<BoxCollider>().size = new Vector3(en, 2, boy);
        }
        AstarPath.active.Scan();
        var canavar = CanavarKoy(new Vector3(12, 0, 12), "Zombi", dursun: false).GetComponent<RunnerHareket>();
        Calistir("wait 3");
        Assert.Null(canavar.path);
        Assert.True(Vector3.Distance(canavar.transform.position, Vector3.zero) > 4);
    }
}
