/*
 * Runs wave-based monster spawning for a match. A coroutine walks levels from 1 to LevelSayisi,
 * spawns each level's counts of four monster types at random tagged points, waits until every
 * spawned monster has been reported killed, then advances. Single player runs each spawn, level
 * and progress step locally; multiplayer sends them as Photon RPCs so all clients apply them,
 * while the loop itself runs only on the client where CikartmaBaslaP is called. Static lists and
 * counters hold the current level's live monsters and kill count; BuLevelinZombileriniCikar feeds
 * them and the progress bar coroutine shows them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CanavarGenarator : MonoBehaviour
{   
    public static CanavarGenarator instance;   //Singleton
    
    [HideInInspector]
    public int LevelSayisi;           
    public int SuAnkiLevel;
             
    private PhotonView photonView; 

    private UIOyunIci ui;

    
    [HideInInspector]
    public int[] CikacakZombiSayisi = new int[20];     //Levellere gore genati dusmanlarini ayarla.
    [HideInInspector]
    public int[] CikacakYetiSayisi = new int[20];
    [HideInInspector]
    public int[] CikacakAstroSayisi = new int[20];    
    [HideInInspector]
    public int[] CikacakSkeletonSayisi = new int[20];
    
    [HideInInspector]
    public float[] BirimCikmaSuresi = new float[20];     //Canavarlarin birbiri ardina cikma zamânlari.

    /// <summary>
    /// Filled in Start from every object tagged ZombiNoktalari; the spawn wrappers draw one at
    /// random, so at least one tagged point must exist before spawning.
    /// </summary>
    private List<Transform> GenaratorPozlari = new List<Transform>();  //Ayni anda bütün canavarlarin ayni yerden ciki_masini onlemek icin.

    //Her dalgada belirli sayida zombi olsun ve dalganin bitmesini anlamak icin level progress barda gosterelim
    
     public static List<int> BuLevelinZombileri = new List<int>();
     public static List<Transform> BuLevelinZombileriTransform = new List<Transform>();

     /// <summary>
     /// Totals copied at the start of a level, before the spawn loop counts the arrays down, so the
     /// progress bar keeps a fixed denominator.
     /// </summary>
     static int buLevelCikacakZombi;
     static int buLevelCikacakYeti;
     static int buLevelCikacakAstro;
     static int buLevelCikacakSkeleton;
     static int buLevelOldurulenCanavar;

     /// <summary>
     /// Target fill fraction that LevelProgressiniLerple eases the bar towards.
     /// </summary>
     static float LevelYakinsamaDegeri;


    void Awake()
    {
        // With one CanavarGenarator on the object this is the component itself; UIOyunIci must sit
        // on the same GameObject.
        instance = GetComponent<CanavarGenarator>();
        ui = GetComponent<UIOyunIci>();
    }

    void Start()
    {
        GameObject[] noktalar = GameObject.FindGameObjectsWithTag("ZombiNoktalari");

        
        for (int i = 0; i < noktalar.Length; i++)
        {            
             GenaratorPozlari.Add(noktalar[i].GetComponent<Transform>());
        }

    	photonView = GetComponent<PhotonView>();        

        Baslangic();
    }

    private void Baslangic()
    {

        for (int i = 0; i < GenaratorPozlari.Count; i++)
        {
            // Only the positions of the spawn points are used, so their marker meshes are hidden.
            GenaratorPozlari[i].GetComponent<MeshRenderer>().enabled = false;
        }

        // In multiplayer nothing starts here; the run waits for a call to CikartmaBaslaP.
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            CikartmaBaslaP();
        }
    }

    public void CikartmaBaslaP()
    {
        StartCoroutine(CanavarGenerateBasla());
    }

    private IEnumerator CanavarGenerateBasla()
    {        

        // Level 1 is set before the banners so the LEVEL text shows it, and the lists are cleared
        // so leftovers from an earlier run cannot hold up the end-of-level wait.
        LevelSayisiEsitleP(1);        

        BuLevelinZombileri.Clear();
        BuLevelinZombileriTransform.Clear();
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            CanavarDeposu.instance.Baslangic();    //canavarlar deposu olusturuluyor.
        }      


        LevelYoneticisi.instance.LevelGecisTextesitle("GET READY !");
        yield return new WaitForSeconds(3);
        LevelYoneticisi.instance.LevelGecisTextesitle("HERE THEY COME !");
        yield return new WaitForSeconds(2);
        LevelYoneticisi.instance.LevelGecisTextesitle("LEVEL " + SuAnkiLevel.ToString());
        yield return new WaitForSeconds(2);


        // One pass per level; the loop exits once SuAnkiLevel has been advanced past LevelSayisi.
        while (SuAnkiLevel <= LevelSayisi)
        {
            // The totals must be copied before spawning starts decrementing the arrays.
            LevelProgressUIBaslangicAyarla();

            LevelProgressUIAyarla();

            while (CikacakZombiSayisi[SuAnkiLevel] > 0 || CikacakYetiSayisi[SuAnkiLevel] > 0 || CikacakAstroSayisi[SuAnkiLevel] > 0 || CikacakSkeletonSayisi[SuAnkiLevel] > 0)
            {

                // Draws a type from 0 to 3, as the upper bound is exclusive. If that type is used
                // up, the else branch waits one frame and draws again without the spawn delay;
                // with 0 zombies and 2 yetis left, a 0 costs one frame, while a 1 spawns a yeti
                // and then waits BirimCikmaSuresi.
                int RandomZombiAraligi = UnityEngine.Random.Range(0, 4);

                if (RandomZombiAraligi == 0 && CikacakZombiSayisi[SuAnkiLevel] > 0)
                {
                    ZombiCikartP();

                    CikacakZombiSayisi[SuAnkiLevel]--;
                }
                else if (RandomZombiAraligi == 1 && CikacakYetiSayisi[SuAnkiLevel] > 0)
                {
                    YetiCikartP();

                    CikacakYetiSayisi[SuAnkiLevel]--;                    
                }
                else if (RandomZombiAraligi == 2 && CikacakAstroSayisi[SuAnkiLevel] > 0)
                {
                    AstroCikartP();

                    CikacakAstroSayisi[SuAnkiLevel]--;
                }
                else if (RandomZombiAraligi == 3 && CikacakSkeletonSayisi[SuAnkiLevel] > 0)
                {
                    SkeletonCikartP();

                    CikacakSkeletonSayisi[SuAnkiLevel]--;
                }
                else
                {
                    yield return null;
                    continue;
                }

             yield return new WaitForSeconds(BirimCikmaSuresi[SuAnkiLevel]);  //Bir canavar cikartildiktan sonraki bekleme-
            }                                                                 //             suresi            


            // Polls once per frame until BuLevelinZombileriniCikar has removed every monster
            // spawned this level.
            while (BuLevelinZombileri.Count != 0)
            {
                yield return null;
            }            

            BuLevelinZombileri.Clear();
            BuLevelinZombileriTransform.Clear();

            yield return new WaitForSeconds(1);

            //Level bitince hayatta kalan oyunculari diriltelim
            if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
            {
                // AllBuffered keeps the call on the server, so players who join later also run it.
                photonView.RPC("OluOyunculariCikar", PhotonTargets.AllBuffered);
            }

            // If this passes LevelSayisi, the outer loop exits after this pass and no LEVEL banner
            // is shown.
            LevelSayisiEsitleP(SuAnkiLevel + 1);

            if (SuAnkiLevel <= LevelSayisi)
            {
                LevelYoneticisi.instance.LevelGecisTextesitle("LEVEL " + SuAnkiLevel.ToString());
                yield return new WaitForSeconds(2);
            }

            yield return null;              
        }

        LevelYoneticisi.instance.LevelGecisTextesitle("YOU HAVE SURVIVED");
        yield return new WaitForSeconds(3);

        UIOyunBitis.instance.OyunBitisMenuAktiflestir(UIOyunBitis.SURVIVED);
        

        yield return null;
    }

    /// <summary>
    /// Routes a level change to LevelSayisiArttir, which sets both SuAnkiLevel and the on-screen
    /// level text. In multiplayer it goes as an RPC to all clients.
    /// </summary>
    private void LevelSayisiEsitleP(int olmasiGereken)
    {
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            LevelSayisiArttir(olmasiGereken);
        }
        else if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            photonView.RPC("LevelSayisiArttir", PhotonTargets.All, olmasiGereken);
        }
    }

    private void LevelProgressUIBaslangicAyarla()
    {
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            LevelProgressUIBaslangicAyarlaP();
        }
        else if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            photonView.RPC("LevelProgressUIBaslangicAyarlaP", PhotonTargets.All);
        }
    }

    [PunRPC]
    private void LevelProgressUIBaslangicAyarlaP()
    {
        // At this point the remaining counts still equal the level's full totals.
        buLevelCikacakZombi = CikacakZombiSayisi[SuAnkiLevel];
        buLevelCikacakYeti = CikacakYetiSayisi[SuAnkiLevel];
        buLevelCikacakAstro = CikacakAstroSayisi[SuAnkiLevel];
        buLevelCikacakSkeleton = CikacakSkeletonSayisi[SuAnkiLevel];

        //level progress bar i sifirla
        buLevelOldurulenCanavar = 0;
    }

    /// <summary>
    /// With zombiGonderdi true, the refresh runs only on this client, even in multiplayer.
    /// </summary>
    public void LevelProgressUIAyarla(bool zombiGonderdi=false)
    {
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER||zombiGonderdi)
        {
            LevelProgressUIAyarlaP();
        }
        else if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            photonView.RPC("LevelProgressUIAyarlaP", PhotonTargets.All);
        }
    }    

    [PunRPC]
    public void LevelProgressUIAyarlaP()
    {
        // Fraction killed; with 3 zombies, 2 yetis and 2 kills this gives 2 / 5 = 0.4 and the text
        // "2/5".
        LevelYakinsamaDegeri = (float)buLevelOldurulenCanavar / (buLevelCikacakZombi + buLevelCikacakYeti + buLevelCikacakAstro + buLevelCikacakSkeleton);
        ui.LevelIlerlemeDurumu.text = buLevelOldurulenCanavar.ToString() + "/" + (buLevelCikacakZombi + buLevelCikacakYeti + buLevelCikacakAstro + buLevelCikacakSkeleton).ToString();
        // Only one animation drives fillAmount, so any running one is stopped first; stopping by
        // name works because it is also started by name.
        StopCoroutine("LevelProgressiniLerple");

        StartCoroutine("LevelProgressiniLerple");
    }

    private IEnumerator LevelProgressiniLerple()
    {
        float Hiz = 5;
        // The Lerp factor grows by deltaTime times 5 on each 0.05 s step, so the bar closes the
        // gap faster each step. Once the factor reaches 1, Lerp lands on the target, the gap drops
        // below 0.01 and the loop ends.
        float ilerlemeZamani = Time.deltaTime * Hiz;
        while (Mathf.Abs(LevelYakinsamaDegeri - ui.LevelBitirmeOrani.fillAmount) > 0.01f)
        {
            ui.LevelBitirmeOrani.fillAmount = Mathf.Lerp(ui.LevelBitirmeOrani.fillAmount, LevelYakinsamaDegeri, ilerlemeZamani);
            ilerlemeZamani += Time.deltaTime * Hiz;

            yield return new WaitForSeconds(0.05f);
        }

        yield return null;
    }

    [PunRPC]
    private void LevelSayisiArttir(int olmasiGereken)
    {
        ui.Text_SuankiLevel.text = olmasiGereken.ToString();
        SuAnkiLevel = olmasiGereken;
    }

    [PunRPC]
    private void OluOyunculariCikar()
    {
        // Every client runs this; only a client whose player is flagged dead creates a new player.
        if (GetComponent<OyunIciPhotonNetworkKontrol>().OYUNCU_OLU)
        {
            GetComponent<OyuncuGenarate>().OyuncuOlustur();
        }       
    }   

    /// <summary>
    /// Spawn wrappers: run locally in single player, or send an RPC to all clients in multiplayer.
    /// The spawn point is drawn here, so every client that runs the RPC uses the same one.
    /// </summary>
    private void ZombiCikartP()
    {
        int nokta = UnityEngine.Random.Range(0, GenaratorPozlari.Count);
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            ZombiCikart(nokta);
        }
        else if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            photonView.RPC("ZombiCikart", PhotonTargets.All, nokta);
        }
    }
    private void YetiCikartP()
    {
        int nokta = UnityEngine.Random.Range(0, GenaratorPozlari.Count);
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            YetiCikart(nokta);
        }
        else if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            photonView.RPC("YetiCikart", PhotonTargets.All, nokta);
        }
    }

    private void AstroCikartP()
    {
        int nokta = UnityEngine.Random.Range(0, GenaratorPozlari.Count);
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            AstroCikart(nokta);
        }
        else if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            photonView.RPC("AstroCikart", PhotonTargets.All, nokta);
        }
    }

    private void SkeletonCikartP()
    {
        int nokta = UnityEngine.Random.Range(0, GenaratorPozlari.Count);
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            SkeletonCikart(nokta);
        }
        else if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            photonView.RPC("SkeletonCikart", PhotonTargets.All, nokta);
        }
    }

    [PunRPC]
    private void ZombiCikart(int nokta)
    {
        Transform Zombi = CanavarDeposu.ZombiAl();
        // The pool returns null when no inactive monster is free; then nothing is tracked or
        // shown.
        if (Zombi == null) return;
        BuLevelinZombileri.Add(Zombi.GetInstanceID());         
        BuLevelinZombileriTransform.Add(Zombi);
        // The monster is moved before it is activated, so it becomes active at the spawn point.
        Zombi.transform.position = GenaratorPozlari[nokta].position;
        Zombi.gameObject.SetActive(true);       
    }

    [PunRPC]
    private void YetiCikart(int nokta)
    {
        Transform Zombi = CanavarDeposu.YetiAl();
        if (Zombi == null) return;
        BuLevelinZombileri.Add(Zombi.GetInstanceID());
        BuLevelinZombileriTransform.Add(Zombi);
        Zombi.transform.position = GenaratorPozlari[nokta].position;
        Zombi.gameObject.SetActive(true);        
    }

    [PunRPC]
    private void AstroCikart(int nokta)
    {
        Transform zombi = CanavarDeposu.AstroAl();
        if (zombi == null) return;
        BuLevelinZombileri.Add(zombi.GetInstanceID());
        BuLevelinZombileriTransform.Add(zombi);        
        zombi.position = GenaratorPozlari[nokta].position;
        zombi.gameObject.SetActive(true);
    }

    [PunRPC]
    private void SkeletonCikart(int nokta)
    {
        Transform zombi = CanavarDeposu.SkeletonAl();
        if (zombi == null) return;
        BuLevelinZombileri.Add(zombi.GetInstanceID());
        BuLevelinZombileriTransform.Add(zombi);
        zombi.position = GenaratorPozlari[nokta].position;
        zombi.gameObject.SetActive(true);
    }

    /// <summary>
    /// Counts one kill for the next progress refresh, which this method does not trigger itself.
    /// Removing the ID is what lets the end-of-level wait finish.
    /// </summary>
    public static void BuLevelinZombileriniCikar(int zombi, Transform transform)
    {        
        buLevelOldurulenCanavar++;        //level ilerleme cubugunu ayarlamak icin
        BuLevelinZombileriTransform.Remove(transform);
        BuLevelinZombileri.Remove(zombi);
    }
}
