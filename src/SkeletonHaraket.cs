/*
 * Controls a skeleton enemy. Awake adds it to CanavarDeposu's skeleton list and then deactivates
 * the object. On each enable it sets the animator speed and starts a targeting loop and an attack
 * loop. The targeting loop locks onto the nearest player and requests Seeker paths, and Update
 * rotates toward each waypoint of the path that OnPathComplete stored. When in range, the attack
 * loop flips the attack collider and sets animation flags, either directly or by RPC to every
 * client.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkeletonHaraket : MonoBehaviour
{
    Seeker seeker;
    public Path path;
    int currentWaypoint = 0;
    /// <summary>
    /// The skeleton is past a waypoint once it is closer than 3 units to it.
    /// </summary>
    float nextWaypointDistance = 3;

    Animator anim;

    Transform myTransform;

    Transform hedefTransform;

    ZombiOzellikler Ozellikler;

    PhotonView photonView;

    public GameObject SaldirCol;
    SphereCollider SaldiriCol;

    private void Awake()
    {
        myTransform = transform;
        anim = GetComponent<Animator>();
        seeker = GetComponent<Seeker>();
        Ozellikler = GetComponent<ZombiOzellikler>();
        photonView = GetComponent<PhotonView>();

        SaldiriCol = SaldirCol.GetComponent<SphereCollider>();
        if(Application.loadedLevelName!="AnaMenu") { 
        // In multiplayer only the master client sends the buffered RPC; other clients do nothing
        // here and receive the registration instead, so it happens once per client.
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
        {
            if (PhotonNetwork.isMasterClient)
            {
                photonView.RPC("ZombiCesidiniEkle", PhotonTargets.AllBuffered);
            }
        }
        else
        {
            ZombiCesidiniEkle();
        }
        }
        // Deactivated here, so the coroutines in Baslangic wait until something reactivates the
        // object.
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Baslangic();
    }
    void OnDisable()
    {
        // Needed when only this script is disabled: gameObject.activeSelf stays true, so the while
        // loops alone would keep running.
        StopAllCoroutines();
    }

    [PunRPC]
    void ZombiCesidiniEkle()
    {
        CanavarDeposu.SkeletonEkle(myTransform);
    }

    void Baslangic()
    {
        anim.speed = Ozellikler.HareketHizi;

        StartCoroutine(PathAlRoutine());
        StartCoroutine(SaldiriAcKapa());
    }

    void Update()
    {
        if (OyunDurumKontrol.OYUN_DURUM == OyunDurumKontrol.OyunDurum.OYUN)
        {
            // Set every frame so that per-level speed increases apply and play resumes after a
            // pause froze the animator with speed 0.
            anim.speed = Ozellikler.HareketHizi;

            if (path != null)
                if (currentWaypoint < path.vectorPath.Count)
                {
                    // Only the rotation is changed here; the index moves on once the skeleton
                    // comes within nextWaypointDistance of the point.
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
            // With the target inside SaldiriCol.radius, the attack collider is enabled on every
            // other tick, e.g. half the time at a saldiriFps of 1.
            if (hedefTransform != null && Vector3.Distance(hedefTransform.position, myTransform.position) < SaldiriCol.radius && OyunDurumKontrol.OYUN_DURUM == OyunDurumKontrol.OyunDurum.OYUN)
            {
                SaldiriCol.enabled = !SaldiriCol.enabled;
                SaldirAnimasyonGec();
            }
            else
            {
                // Called directly, so the walk flags change on this client only.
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
            // Repeats each frame until a player is found; Unity treats a destroyed target as null,
            // which brings the loop back here to choose again.
            while (hedefTransform == null)
            {
                if (Referanslar.OYUNCULAR.Count > 0)
                {
                    HedefSec(EnYakiniOyuncuyuDonur());
                }
                yield return null;
            }

            PathAl(0);

            // The wait grows with distance/5 but stays between 1 and SaldirPathKontrolSuresiMax,
            // so a target 8 units away gives 1.6 s, capped at 2 by default.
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

        // An empty list would break Lowest, which is why PathAlRoutine checks the count first.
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
                // Equal distances keep the first one found, so players earlier in OYUNCULAR win
                // ties.
                indes = i;
            }
        }
        // We've got the lowest float, now let's return it
        return indes;
    }

    void PathAl(int tur)
    {
        // Nulling the path pauses steering until the Seeker's callback arrives.
        path = null;
        if (tur == 0)
        {
            seeker.StartPath(myTransform.position, hedefTransform.position, OnPathComplete);
        }
        else
        if (tur == 1)
        {
            // Aims at a random spot within ±EtraftaDolasmaCapi on the x and z axes around the
            // current position.
            seeker.StartPath(myTransform.position, myTransform.position + new Vector3(Random.Range(-Ozellikler.EtraftaDolasmaCapi, Ozellikler.EtraftaDolasmaCapi), 0, Random.Range(-Ozellikler.EtraftaDolasmaCapi, Ozellikler.EtraftaDolasmaCapi)), OnPathComplete);
        }
    }

    public void OnPathComplete(Path p)
    {
        // Paths that fail are dropped, so steering stays paused until the next request.
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }
    }


    void SaldirAnimasyonGec()
    {

        // Only sends when eat is not already true, so an ongoing attack does not resend the RPC
        // each tick.
        if (!anim.GetBool("eat"))
        {
            if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
            {
                SaldirAnimasyon();
            }
            else if (Application.loadedLevelName != "AnaMenu")
            {
                // Outside single player and outside the AnaMenu level, every client, this one
                // included, runs the RPC.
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
                photonView.RPC("YurumeAnimasyon", PhotonTargets.All  );
                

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
        // die and walk are cleared so that eat is the only state flag set.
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
