// The host's part: a scene for the older pools and generator (ZombiDeposu, YetiDeposu,
// ZombiGenarator), which the wave scene does not use. Start it with the argument "EskiDepolar".
using UnityEngine;
using static OyunHost.Yapi;

namespace OyunHost
{
    static class EskiDepolarSahnesi
    {
        public static void Kur()
        {
            Prefabler.Kur();
            var genel = Obj("GENEL_SCRIPTLER", null, 0, 0, -50);
            genel.AddComponent<PhotonView>();
            genel.AddComponent<ZombiDeposu>().ZombiPrefab = new[] { Prefabler.Zombi };
            genel.AddComponent<YetiDeposu>().YetiPrefab = Prefabler.Yeti;
            var genarator = genel.AddComponent<ZombiGenarator>();
            genarator.DirektCikarmaGecikme = 1;
            genarator.GenaratorPozlari = new Transform[5];
            for (int i = 0; i < 5; i++) genarator.GenaratorPozlari[i] = Marker("GenaratorNoktasi" + i, null, "Untagged", 10 * i, 20).transform;
        }
    }
}
