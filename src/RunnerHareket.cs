/*
 * Drives a runner enemy. Awake registers it with CanavarDeposu, either locally or through a
 * buffered Photon RPC, and then leaves the object inactive. Each enable starts two coroutines: one
 * picks the nearest player and repeatedly asks the Seeker for a path, which OnPathComplete stores,
 * and the other checks attack range at a fixed interval. While the game state is OYUN, Update
 * turns the transform toward the current waypoint of the stored path. Animation flags are set
 * locally or through RPCs sent to all clients.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RunnerHareket : MonoBehaviour
{
    Seeker seeker;
    public Path path;
    int currentWaypoint = 0;
    /// <summary>
    /// A waypoint counts as reached within 3 units; at 2.5 units away, currentWaypoint moves on to
    /// the next point.
    /// </summary>
    float nextWaypointDistance = 3;

    Animator anim;

    Transform myTransform;

    Transform hedefTransform;

    ZombiOzellikler Ozellikler;

    PhotonView photonView;

    public GameObject SaldirCol;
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
        // The object ends inactive, so OnEnable and the coroutines run only after something
        // reactivates it.
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Baslangic();
    }
    void OnDisable()
    {
        // Stops both loops when only this component is disabled, since their activeSelf test stays
        // true in that case; the next OnEnable starts fresh copies.
        StopAllCoroutines();
    }

    [PunRPC]
    void ZombiCesidiniEkle()
    {
        CanavarDeposu.ZombiEkle(myTransform);
    }

    void Baslangic()
    {
        if (Ozellikler.Ocontroller.Length > 0)
            anim.runtimeAnimatorController = Ozellikler.Ocontroller[Random.Range(0, Ozellikler.Ocontroller.Length)];

        anim.speed = Ozellikler.HareketHizi;
     
        StartCoroutine(PathAlRoutine());
        StartCoroutine(SaldiriAcKapa());
    }

    void Update()
    {
        if (OyunDurumKontrol.OYUN_DURUM == OyunDurumKontrol.OyunDurum.OYUN)
        {
            // Reapplied each frame, so a HareketHizi raised per level takes effect, and play
            // resumes after the pause branch below set the speed to 0.
            anim.speed = Ozellikler.HareketHizi;

            if (path != null)
                if (currentWaypoint < path.vectorPath.Count)
                {
                    // Update only turns toward the waypoint and steps the index; it never changes
                    // the position itself.
                    Vector3 direction = (path.vectorPath[currentWaypoint] - myTransform.position).normalized;
                    if (direction != Vector3.zero)
                    {
                        Quaternion toRotation = Quaternion.LookRotation(direction);
                        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, toRotation, Ozellikler.RotasyonHizi * Time.deltaTime);
                    }

                    if (Vector3.Distance(transform.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
                    {
                        currentWaypoint++;
                    }
                }
        }
        else
        {
            anim.speed = 0;
        }
    }


    IEnumerator SaldiriAcKapa()
    {
        while (gameObject.activeSelf)
        {
            // While the target stays inside the attack sphere's radius, the collider flips on and
            // off once per saldiriFps seconds, so with the default of 1 it is on for 1 s and off
            // for 1 s.
            if (hedefTransform != null && Vector3.Distance(hedefTransform.position, myTransform.position) < SaldiriCol.radius && OyunDurumKontrol.OYUN_DURUM == OyunDurumKontrol.OyunDurum.OYUN)
            {
                SaldiriCol.enabled = !SaldiriCol.enabled;
                SaldirAnimasyonGec();
            }
            else
            {
                // When there is no target or it is out of range, walk is set locally only, without
                // an RPC.
                YurumeAnimasyon();
            }

            yield return new WaitForSeconds(Ozellikler.saldiriFps);
        }
        yield return null;
    }

    IEnumerator PathAlRoutine()
    {
        while (gameObject.activeSelf)
        {
            // Polls every frame until a target exists. A destroyed target compares equal to null
            // in Unity, so the nearest remaining player is then chosen.
            while (hedefTransform == null)
            {
                if (Referanslar.OYUNCULAR.Count > 0)
                {
                    HedefSec(EnYakiniOyuncuyuDonur());
                }
                yield return null;
            }

            PathAl(0);

            // The repath delay is distance/5 clamped to 1..SaldirPathKontrolSuresiMax. For
            // example, 20 units gives 4, which is cut to the default 2 s, and 3 units gives 0.6,
            // which is raised to 1 s.
            yield return new WaitForSeconds(Mathf.Clamp((Vector3.Distance(hedefTransform.position, myTransform.position) / 5), 1, Ozellikler.SaldirPathKontrolSuresiMax));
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

        // Lowest reads f[0], so this relies on the caller's OYUNCULAR.Count > 0 check.
        return Referanslar.OYUNCULAR[Lowest(mesafeler)];
    }

    // Returns the Index of the lowest float in an array of floats
    private int Lowest(float[] f)
    {
        // Set the lowest float to the first float
        float lowestSoFar = f[0];
        // Therefore, the index of the lowest float at the moment is element 0;
        int indes = 0;
        // Go through each float
        for (int i = 1; i < f.Length; i++)
        {
            // If the current float we're checking is lower than the lowest float so far, we've got a new lowest float
            if (f[i] < lowestSoFar)
            {
                // Set the lowest float so far to this new 
                lowestSoFar = f[i];
                // The strict comparison keeps the earliest index on ties; for example, [5, 3, 3]
                // returns 1.
                indes = i;
            }
        }
        // We've got the lowest float, now let's return it
        return indes;
    }

    void PathAl(int tur)
    {
        // Cleared first, so Update stops steering along the old path until OnPathComplete delivers
        // the new one.
        path = null;
        if (tur == 0)
        {
            seeker.StartPath(myTransform.position, hedefTransform.position, OnPathComplete);
        }
        else
        if (tur == 1)
        {
            // Picks a random point up to EtraftaDolasmaCapi away on x and on z, at the same
            // height; PathAlRoutine passes 0, not 1.
            seeker.StartPath(myTransform.position, myTransform.position + new Vector3(Random.Range(-Ozellikler.EtraftaDolasmaCapi, Ozellikler.EtraftaDolasmaCapi), 0, Random.Range(-Ozellikler.EtraftaDolasmaCapi, Ozellikler.EtraftaDolasmaCapi)), OnPathComplete);
        }
    }

    public void OnPathComplete(Path p)
    {
        // A failed search leaves path null, so the runner keeps its current heading until the next
        // repath.
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }
    }


    void SaldirAnimasyonGec()
    {

        // Skipped while eat is already set, so repeated in-range ticks send no further RPCs.
        if (!anim.GetBool("eat"))
        {
            if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
            {
                SaldirAnimasyon();
            }
            else if (Application.loadedLevelName != "AnaMenu")
            {
                // PhotonTargets.All includes this client, so the local flags change through the
                // same RPC.
                photonView.RPC("SaldirAnimasyon", PhotonTargets.All);
            }
            else {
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
            else if (Application.loadedLevelName != "AnaMenu")
            {
                photonView.RPC("YurumeAnimasyon", PhotonTargets.All);


            }
            else
            {
                YurumeAnimasyon();
            }
        }
    }

    void IdleAnimasyonGec()
    {
        if (anim.GetBool("walk") || anim.GetBool("eat") || anim.GetBool("die"))
        {
            if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
            {
                IdleAnimasyon();
            }
            else if (Application.loadedLevelName != "AnaMenu")
            {
                photonView.RPC("IdleAnimasyon", PhotonTargets.All);


            }
            else
            {
                IdleAnimasyon();
            }
        }
    }

    [PunRPC]
    void SaldirAnimasyon()
    {
        // Each state RPC writes all three flags, leaving exactly one true, or none for idle.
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
}
