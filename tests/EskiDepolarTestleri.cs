/*
 * Loads the EskiDepolar scene and checks the older pools after one step: 100 zombies and 100
 * yetis, hidden generator point renderers, and take calls that pass over active entries. Sixty
 * steps later exactly one pooled zombie is active, near z 20.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// The older pools and generator, in the scene the host gives them.
public class EskiDepolarTestleri : OyunTesti
{
    [Fact]
    public void EskiDepolarDoluVeGenaratorBirCanavarCikarir()
    {
        Engine.LoadScene("EskiDepolar");
        Engine.Step();
        Assert.Equal(100, ZombiDeposu.Zombiler.Count);
        Assert.Equal(100, YetiDeposu.Yetiler.Count);
        Assert.All(GameObject.FindObjectsOfType<MeshRenderer>().Where(r => r.name.StartsWith("GenaratorNoktasi")), r => Assert.False(r.enabled));
        YetiDeposu.Yetiler[0].gameObject.SetActive(true);
        // Entry 0 was just activated, so YetiAl is expected to skip it and return entry 1.
        Assert.Same(YetiDeposu.Yetiler[1], YetiDeposu.YetiAl());
        Assert.Same(ZombiDeposu.Zombiler[0], ZombiDeposu.ZombiAl());
        Engine.Step(60);
        var disarida = ZombiDeposu.Zombiler.Where(z => z.gameObject.activeSelf).ToList();
        Assert.Single(disarida);
        Assert.Equal(20f, disarida[0].position.z, 1);
        Assert.Same(ZombiDeposu.Zombiler[1], ZombiDeposu.ZombiAl());
        OyunDurumKontrol.OYUN_DURUM = OyunDurumKontrol.OyunDurum.MENU;
    }
}
