/*
 * Spawns monster pools and hands out idle members. Baslangic creates the configured counts of each
 * kind at a fixed far-off point: locally in single player, or on the master client as Photon scene
 * objects by prefab name. Pool members are registered through the static Ekle methods, and the Al
 * methods return the first inactive one. The lists are static and shared by every instance.
 * OnDestroy empties them so Transforms from a destroyed scene are not handed out later.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanavarDeposu : MonoBehaviour
{
    public static CanavarDeposu instance;
    /// <summary>
    /// Each zombie spawn picks one of these prefabs at random. Every slot must hold a prefab, or
    /// Instantiate receives an empty slot.
    /// </summary>
    public GameObject[] ZombiPrefab = new GameObject[10];
    public int ZombiSayisi;

    public int YetiSayisi;
    public GameObject YetiPrefab;

    public int AstroSayisi;
    public GameObject AstroPrefab;

    public int SkeletonSayisi;
    public GameObject SkeletonPrefab;

    public static List<Transform> Zombiler = new List<Transform>();
    public static List<Transform> Yetiler = new List<Transform>();
    public static List<Transform> Astrolar = new List<Transform>();
    public static List<Transform> Skeletonlar = new List<Transform>();

    private Transform myTranform;

    private PhotonView photonView;

    void Awake()
    {
        instance = GetComponent<CanavarDeposu>();
    }

    void Start()
    {
        myTranform = transform;
        photonView = GetComponent<PhotonView>();

        // In multiplayer, Start spawns nothing, so Baslangic has to be called from elsewhere.
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            Baslangic();
        }
    }



    public void Baslangic()
    {
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            for (int i = 0; i < ZombiSayisi; i++)
            {
                // The int overload of Random.Range excludes its upper bound, so any index from 0
                // to Length-1 can be chosen.
                Instantiate(ZombiPrefab[Random.Range(0, ZombiPrefab.Length)], new Vector3(-1000, -1000, 1000), Quaternion.identity);
            }

            for (int i = 0; i < YetiSayisi; i++)
            {
                Instantiate(YetiPrefab, new Vector3(-1000, -1000, 1000), Quaternion.identity);
            }

            for (int i = 0; i < AstroSayisi; i++)
            {
                Instantiate(AstroPrefab, new Vector3(-1000, -1000, 1000), Quaternion.identity);
            }

            for (int i = 0; i < SkeletonSayisi; i++)
            {
                Instantiate(SkeletonPrefab, new Vector3(-1000, -1000, 1000), Quaternion.identity);
            }
        }
        else
        {
            // Only the master spawns, so each monster is created once per room rather than once
            // per client.
            if (PhotonNetwork.isMasterClient)
            {
                for (int i = 0; i < ZombiSayisi; i++)
                {
                    // PUN resolves the prefab by its name, and scene objects belong to the room
                    // rather than to the player who created them.
                    PhotonNetwork.InstantiateSceneObject(ZombiPrefab[Random.Range(0, ZombiPrefab.Length)].name, new Vector3(-1000, -1000, 1000), Quaternion.identity, 0, null);
                }

                for (int i = 0; i < YetiSayisi; i++)
                {
                    PhotonNetwork.InstantiateSceneObject(YetiPrefab.name, new Vector3(-1000, -1000, 1000), Quaternion.identity, 0, null);
                }

                for (int i = 0; i < AstroSayisi; i++)
                {
                    PhotonNetwork.InstantiateSceneObject(AstroPrefab.name, new Vector3(-1000, -1000, 1000), Quaternion.identity, 0, null);
                }

                for (int i = 0; i < SkeletonSayisi; i++)
                {
                    PhotonNetwork.InstantiateSceneObject(SkeletonPrefab.name, new Vector3(-1000, -1000, 1000), Quaternion.identity, 0, null);
                }
            }
        }
    }

    public static void ZombiEkle(Transform zombi)
    {
        Zombiler.Add(zombi);
    }

    /// <summary>
    /// Linear scan for the first member whose own active flag is off. Example: [active, inactive,
    /// inactive] returns index 1. If every member is active, or the list is empty, the loop ends
    /// with i equal to Count and the method returns null.
    /// </summary>
    public static Transform ZombiAl()
    {
        int i = 0;
        for (i = 0; i < Zombiler.Count; i++)
        {
            if (!Zombiler[i].gameObject.activeSelf)
            {
                break;
            }

        }

        // Callers must handle null when the pool has no idle zombie.
        return i < Zombiler.Count ? Zombiler[i] : null;
    }

    public static void YetiEkle(Transform yeti)
    {
        Yetiler.Add(yeti);
    }

    /// <summary>
    /// Same first-inactive scan as ZombiAl. It returns null when every yeti is active or none are
    /// registered.
    /// </summary>
    public static Transform YetiAl()
    {
        int i = 0;
        for (i = 0; i < Yetiler.Count; i++)
        {
            if (!Yetiler[i].gameObject.activeSelf)
            {
                break;
            }
        }

        return i < Yetiler.Count ? Yetiler[i] : null;
    }

    public static void AstroEkle(Transform astro)
    {
        Astrolar.Add(astro);
    }

    /// <summary>
    /// Same first-inactive scan, over the astro pool.
    /// </summary>
    public static Transform AstroAl()
    {
        int i = 0;
        for (i = 0; i < Astrolar.Count; i++)
        {
            if (!Astrolar[i].gameObject.activeSelf)
            {
                break;
            }
        }

        return i < Astrolar.Count ? Astrolar[i] : null;
    }

    public static void SkeletonEkle(Transform skeleton)
    {
        Skeletonlar.Add(skeleton);
    }

    /// <summary>
    /// Same first-inactive scan, over the skeleton pool.
    /// </summary>
    public static Transform SkeletonAl()
    {
        int i = 0;
        for (i = 0; i < Skeletonlar.Count; i++)
        {
            if (!Skeletonlar[i].gameObject.activeSelf)
            {
                break;
            }
        }

        return i < Skeletonlar.Count ? Skeletonlar[i] : null;
    }

    /// <summary>
    /// Static lists outlive the scene, so without this they would keep references to destroyed
    /// objects.
    /// </summary>
    void OnDestroy()
    {
        Zombiler.Clear();
        Yetiler.Clear();
        Astrolar.Clear();
        Skeletonlar.Clear();
    }
}
