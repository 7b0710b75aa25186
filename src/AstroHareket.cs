/*
 * Drives a pathfinding enemy that picks the nearest player, requests A* paths toward it through a
 * Seeker, turns toward each waypoint and switches an attack collider and animator flags when the
 * target is close. Awake caches components, registers the transform with CanavarDeposu (online
 * through the master's buffered RPC, offline directly) and then deactivates the object, so
 * behaviour starts only in OnEnable. Three coroutines share state: PathAlRoutine sets
 * hedefTransform and requests paths, OnPathComplete stores the result in path, and Update and
 * GorunmezOlAcil read it. Animation flag changes go out as RPCs to all clients in multiplayer
 * outside "AnaMenu".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstroHareket : MonoBehaviour
{

    Seeker seeker;

    //The calculated path
    public Path path;

    //The max distance from the AI to a waypoint for it to continue to the next waypoint
    private float nextWaypointDistance = 3;

    //The waypoint we are currently moving towards
    private int currentWaypoint = 0;

    Animator anim;

    Transform myTransform;
    Transform hedefTransform;
    ZombiOzellikler Ozellikler;
    PhotonView photonView;

    public GameObject SaldirCol, MicroMale, IsinlamaEfekti;
    SphereCollider SaldiriCol;
    void Awake()
    {
        myTransform = transform;
        anim = GetComponent<Animator>();
        seeker = GetComponent<Seeker>();
        Ozellikler = GetComponent<ZombiOzellikler>();
        photonView = GetComponent<PhotonView>();
        SaldiriCol = SaldirCol.GetComponent<SphereCollider>();
        if (Application.loadedLevelName != "AnaMenu")
        {
            // Online, only the master registers, through a buffered RPC that reaches every client
            // once; single player registers locally.
            if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER && PhotonNetwork.isMasterClient)
            {
                photonView.RPC("ZombiCesidiniEkle", PhotonTargets.AllBuffered);
            }
            else if (OyunDurumKontrol.OYUN_MOD != OyunDurumKontrol.OyunMod.MULTIPLAYER)
            {
                ZombiCesidiniEkle();
            }
        }
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        Baslangic();
    }
    private void OnDisable()
    {
        // Unity keeps coroutines running when only this component is disabled, so they are stopped
        // here; without it, the next OnEnable would run a second copy of each loop.
        StopAllCoroutines();
    }
    [PunRPC]
    void ZombiCesidiniEkle()
    {
        CanavarDeposu.AstroEkle(myTransform);
    }
    void Baslangic()
    {
        // Random.Range with an int maximum excludes it, so indices run 0 to Length-1; the guard
        // keeps an empty array from being indexed.
        if (Ozellikler.Ocontroller.Length > 0)
        {
            anim.runtimeAnimatorController = Ozellikler.Ocontroller[UnityEngine.Random.Range(0, Ozellikler.Ocontroller.Length)];
        }

        anim.speed = Ozellikler.HareketHizi;
        StartCoroutine(PathAlRoutine());
        StartCoroutine(SaldiriAcKapa());
        StartCoroutine(GorunmezOlAcil());
    }

    /// <summary>
    /// Hides the model and shows the teleport effect until the first path arrives, then places the
    /// enemy four fifths of the way along it, waiting two seconds before showing it again. While
    /// MicroMale is hidden, Update does no steering.
    /// </summary>
    IEnumerator GorunmezOlAcil()
    {
        anim.enabled = false;
        MicroMale.SetActive(false);
        IsinlamaEfekti.SetActive(true);

        while(path==null)
            yield return null;
        while (!path.IsDone())
            yield return null;

        // Integer math picks the waypoint: with 10 waypoints, 40 / 5 = index 8; with 1 waypoint,
        // index 0.
        myTransform.position = path.vectorPath[(path.vectorPath.Count * 4) / 5];

        yield return new WaitForSeconds(2f);

        MicroMale.SetActive(true);
        anim.enabled = true;
        IsinlamaEfekti.SetActive(false);
        yield return null;
    }
    void Update()
    {
        // Outside the OYUN state the animator is frozen and no steering runs.
        if (OyunDurumKontrol.OYUN_DURUM != OyunDurumKontrol.OyunDurum.OYUN)
        {
            anim.speed = 0;
            return;
        }
        anim.speed = Ozellikler.HareketHizi;
        if (MicroMale.activeSelf && path != null && currentWaypoint < path.vectorPath.Count)
        {
            Vector3 dir = (path.vectorPath[currentWaypoint] - myTransform.position).normalized;

            if (dir != Vector3.zero)
            {
                Quaternion targetRotation = Quaternion.LookRotation(dir);
                // Only rotation changes here, turning a fraction RotasyonHizi * deltaTime of the
                // way toward the waypoint each frame.
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, Ozellikler.RotasyonHizi * Time.deltaTime);
            }

            // Within 3 units the next waypoint is taken; once currentWaypoint reaches Count,
            // steering stops until a new path resets it.
            if (Vector3.Distance(transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
            {
                currentWaypoint++;
            }
        }
    }
    IEnumerator SaldiriAcKapa()
    {
        while (gameObject.activeSelf)
        {
            if (hedefTransform != null && Vector3.Distance(hedefTransform.position, myTransform.position) < SaldiriCol.radius && OyunDurumKontrol.OYUN_DURUM == OyunDurumKontrol.OyunDurum.OYUN)
            {
                // The collider's radius also serves as the attack range, and it flips each tick
                // while in range, so it is on every other tick.
                SaldiriCol.enabled = !SaldiriCol.enabled;
                SaldirAnimasyonGec();
            }
            else
            {
                // Sets the walk flags directly on this client each tick rather than through
                // YurumeAnimasyonGec.
                YurumeAnimasyon();
            }
            yield return new WaitForSeconds(Ozellikler.saldiriFps);
        }
        yield return null;
    }
    IEnumerator PathAlRoutine() //Pathi belli aralıklarla kontrol edersek daha immersive oluyor. (Zaten dolanırken dolanıyor bunu da yapmış olsak bir bakarsın yollar kilitlendi).
    {
        while (gameObject.activeSelf)
        {
            // Polls each frame until a player exists, then targets the nearest one.
            while (hedefTransform == null)
            {
                if (Referanslar.OYUNCULAR.Count > 0)
                {
                    HedefSec(EnYakiniOyuncuyuDonur());
                }
                yield return null;
            }

            PathAl(0);
            // The repath delay grows with distance: 20 units gives 4 seconds, 2 units is clamped
            // up to 1, and long distances are capped by SaldirPathKontrolSuresiMax.
            yield return new WaitForSeconds(Mathf.Clamp(Vector3.Distance(hedefTransform.position, myTransform.position) / 5, 1, Ozellikler.SaldirPathKontrolSuresiMax));
        }
        yield return null;
    }
    public void HedefSec(Transform hedef)
    {
        hedefTransform = hedef;
    }
    Transform EnYakiniOyuncuyuDonur()
    {
        float[] mesafeler = new float[Referanslar.OYUNCULAR.Count];
        for (int i = 0; i < Referanslar.OYUNCULAR.Count; i++)
        {
            Vector3 oyuncu = Referanslar.OYUNCULAR[i].position;
            mesafeler[i] = Vector3.Distance(oyuncu, myTransform.position);
        }
        // Lowest needs a non-empty array, which the Count > 0 check in PathAlRoutine ensures.
        return Referanslar.OYUNCULAR[Lowest(mesafeler)];
    }
    private int Lowest(float[] f)
    {     
        float min = f[0];
        int index = 0;
        for (int i = 1; i < f.Length; i++)
        {     
            // The strict comparison keeps the first of equal distances: [5, 2, 2] returns 1.
            if (f[i] <min)
            {
                min = f[i];
                index = i;
            }
        }
        return index;
    }
    #region HEDEF_PATH_SAKIT_GEZEN
    void PathAl(int tur) // 0-hedefe giden path 1-dolanacak yer
    {
        // Clearing path makes Update skip steering until a result arrives; if the search fails,
        // path stays null because OnPathComplete ignores errors.
        path = null;
        if (tur == 0)
        {
            seeker.StartPath(myTransform.position, hedefTransform.position, OnPathComplete);
        }
        else if (tur == 1)
        {
            // The wander point is up to EtraftaDolasmaCapi away on X and Z at the current height.
            seeker.StartPath(myTransform.position, myTransform.position + new Vector3(Random.Range(-Ozellikler.EtraftaDolasmaCapi, Ozellikler.EtraftaDolasmaCapi), 0, Random.Range(-Ozellikler.EtraftaDolasmaCapi, Ozellikler.EtraftaDolasmaCapi)), OnPathComplete);
        }
    }
    public void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            // Resetting the index starts steering from the new path's first waypoint.
            currentWaypoint = 0;
        }
    }
    #endregion
    #region ANIMASYONLAR
    void SaldirAnimasyonGec()
    {
        // Skipping when "eat" is already set avoids sending the same RPC on every attack tick.
        if (!anim.GetBool("eat"))
        {
            if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
            {
                SaldirAnimasyon();
            }
            else
            {
                if (Application.loadedLevelName != "AnaMenu")
                    photonView.RPC("SaldirAnimasyon", PhotonTargets.All);
                else
                    SaldirAnimasyon();
            }
        }
    }
    void YurumeAnimasyonGec()
    {
        if (!anim.GetBool("walk"))
        {
            if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
            {
                YurumeAnimasyon();
            }
            else
            {
                if (Application.loadedLevelName != "AnaMenu")
                    photonView.RPC("YurumeAnimasyon", PhotonTargets.All);
                else
                    YurumeAnimasyon();
            }
        }
    }
    void IdleAnimasyonGec()
    {
        // Idle is sent only when some flag is still set.
        if (anim.GetBool("walk") || anim.GetBool("eat") || anim.GetBool("die"))
        {
            if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
            {
                IdleAnimasyon();
            }
            else
            {
                if (Application.loadedLevelName != "AnaMenu")
                    photonView.RPC("IdleAnimasyon", PhotonTargets.All);
                else
                    IdleAnimasyon();
            }
        }
    }
    [PunRPC]
    void SaldirAnimasyon()
    {
        // Each RPC writes all three flags, leaving at most one of them true.
        anim.SetBool("die", false);
        anim.SetBool("walk", false);
        anim.SetBool("eat", true);
    }
    [PunRPC]
    void YurumeAnimasyon()
    {
        anim.SetBool("die", false);
        anim.SetBool("eat", false);
        anim.SetBool("walk", true);
    }
    [PunRPC]
    void IdleAnimasyon()
    {
        anim.SetBool("die", false);
        anim.SetBool("walk", false);
        anim.SetBool("eat", false);
    }
    #endregion
}
