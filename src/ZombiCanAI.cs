/*
 * Tracks an enemy's health and death. OnEnable re-enables the collider and the first movement
 * script found, and refills health from ZombiOzellikler. Damage comes in through HasarAl, either
 * from outside callers or from grenade and mine triggers, and is applied locally or by RPC on all
 * clients. When health reaches zero, the enemy is removed from the level count, its movement
 * stops, one client counts the kill, and a pickup may spawn. Timed Invokes then move the enemy
 * away and hand it back to ZombiDeposu.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZombiCanAI : MonoBehaviour
{
    public Image CanImage;
    GameObject HasarAlma;

    float Can;

    PhotonView photonView;
    Transform myTransform;

    ZombiOzellikler ozellikler;
    Animator anim;

    RunnerHareket hareket_runner;
    YetiHaraket hareket_yeti;
    AstroHareket hareket_astro;
    SkeletonHaraket haraket_skeleton;
    BoxCollider col;
    void Awake()
    {
        // Needs a direct child named HasarAlma; it is the hit flash, shown for 0.25 s after each
        // hit.
        HasarAlma = transform.FindChild("HasarAlma").gameObject;
        HasarAlma.SetActive(false);
        ozellikler = GetComponent<ZombiOzellikler>();
        photonView = GetComponent<PhotonView>();
        anim = GetComponent<Animator>();
        col = GetComponent<BoxCollider>();
        hareket_astro = GetComponent<AstroHareket>();
        hareket_runner = GetComponent<RunnerHareket>();
        hareket_yeti= GetComponent<YetiHaraket>();
        haraket_skeleton = GetComponent<SkeletonHaraket>();             
        myTransform = transform;
    }

    void OnEnable()
    {
        HareketScriptDegistir(true);
        Can = ozellikler.Can;
        CanGostergesiAyarla();
    }

    public void HasarAl(int Silah_no,string damageVerenOyuncu)
    {

        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
           HasarAlP(SilahDamage(Silah_no), damageVerenOyuncu);
        }
        else
        {
            // Damage is turned into a number before sending, so every client subtracts the same
            // amount.
            photonView.RPC("HasarAlP", PhotonTargets.All, SilahDamage(Silah_no),damageVerenOyuncu);
        }

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Contains("ElBombasi"))
        {
            // A grenade tag maps to weapon 6 (50 damage) and a mine to weapon 7 (100 damage); both
            // are credited to the name "Player".
            HasarAl(6, "Player");
           
        }
        if(col.tag.Contains("Mayin"))
        {
            
            HasarAl(7, "Player");
        }
    }

  [PunRPC]
    void HasarAlP(float hasar,string damageVerenOyuncu)
    {
        // Hits that arrive after death are ignored, so the death steps below run only once per
        // life.
        if (Can > 0)
        {
            Can -= hasar;
            
            HasarAlma.SetActive(true);
            Invoke("HasarAlmaKapat", 0.25f);
            CanGostergesiAyarla();
            if (Can <= 0)
            {
                // Example: with 30 health, a mine hit of 100 leaves -70, which triggers these
                // steps once.
                CanavarGenarator.BuLevelinZombileriniCikar(myTransform.GetInstanceID(), myTransform);
                CanavarGenarator.instance.LevelProgressUIAyarla(true);

                anim.SetBool("die", true);
                HareketScriptDegistir(false);
                OlduruldugunuBildir(damageVerenOyuncu);
                // Death timeline: die animation now, moved away by YokEt at 2 s, and handed to
                // ZombiDeposu at 6 s.
                Invoke("YokEt", 2);
                DestekOlustur();
            }
        }
    }

    void DestekOlustur()
    {
        // Random.Range(0, 100) returns 0 to 99, so only 0 passes: a 1 in 100 chance of a health
        // pickup.
        int OlusmaOrani = Random.Range(0, 100);
        if (OlusmaOrani <= 0)
        {
            Instantiate(DestekManager.instance.canDestek, new Vector3(myTransform.position.x, 2.75f, myTransform.position.z), Quaternion.identity);
        }
    }

    

    void CanGostergesiAyarla()
    {
        StartCoroutine(CanProgressAyarla());
    }

    IEnumerator CanProgressAyarla()
    {
        float Hiz = 10;
        // The lerp factor grows by deltaTime*10 each step, so it passes 1 after a few steps and
        // the bar snaps to the target. At 0.016 s frames it goes 0.16, 0.32 and so on, exceeding 1
        // on the seventh step.
        float ilerlemeZamani = Time.deltaTime * Hiz;
        // The loop stops once the bar is within 0.01 of the current health fraction.
        while (Mathf.Abs((Can / ozellikler.Can) - CanImage.fillAmount) > 0.01f)
        {
            CanImage.fillAmount = Mathf.Lerp(CanImage.fillAmount, (Can / ozellikler.Can), ilerlemeZamani);
            ilerlemeZamani += Time.deltaTime * Hiz;
            yield return new WaitForSeconds(0.05f);
        }
        yield return null;
    }

   

    void OlduruldugunuBildir(string damageVerenOyuncu)
    {
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            OldurulenZombiCesidiniArttir();
        }
        else
        {
            // Online, only the client whose own player (named " Player " + its id, as on its name
            // tag) dealt the damage counts the kill, so each kill is counted on one client.
            if (" Player " + PhotonNetwork.player.ID == damageVerenOyuncu)
            {
                OldurulenZombiCesidiniArttir();
            }
        }
    }

    void OldurulenZombiCesidiniArttir()
    {

        // Only the first movement script found is counted, checked in this order: astro, yeti,
        // runner, skeleton.
        if (hareket_astro != null)
        {
            OyunIciStaticDegiskenler.OldurulenAstro++;
        }
        else if (hareket_yeti != null)
        {
            OyunIciStaticDegiskenler.OldurulenYeti++;
        }
        else if (hareket_runner != null)
        {
            OyunIciStaticDegiskenler.OldurulenZombi++;
        }
        else if (haraket_skeleton != null)
        {
            OyunIciStaticDegiskenler.OldurulenSkeleton++;
        }
   
    }

    void HareketScriptDegistir(bool durum)
    {
        // Disabling a movement script fires its OnDisable, which stops its coroutines; enabling it
        // again runs its OnEnable, which restarts them.
        col.enabled = durum;
        if (hareket_astro != null)
        {
            hareket_astro.enabled = durum;
        }
        else if (hareket_yeti != null)
        {
            hareket_yeti.enabled = durum;
        }
        else if (hareket_runner != null)
        {
            hareket_runner.enabled = durum;
        }
        else if (haraket_skeleton != null)
        {
            haraket_skeleton.enabled = durum;
        }
    }
    void YokEt()
    {
        // Translate works in local space, so the offset follows the enemy's rotation.
        myTransform.Translate(1000, -1000, 1000);
        Invoke("ZombiyiCikar",4);
    }

    void ZombiyiCikar()
    {
        ZombiDeposu.ZombiCikar(myTransform);
    }

    void HasarAlmaKapat()
    {
        HasarAlma.SetActive(false);
    }

    float SilahDamage(int silah)
    {
        // Unlisted weapon numbers fall back to 10. For example, 2 gives 25, 6 gives 50 and 7 gives
        // 100.
        float hasar = 10;
        switch (silah)
        {
            case 0:
                hasar = 15;
                break;
            case 1:
                hasar = 20;
                break;
            case 2:
                hasar = 25;
                break;
            case 3:
                hasar = 10;
                break;
            case 4:
                hasar = 10;
                break;
            case 5:
                hasar = 15;
                break;
            case 6:
                hasar = 50;//el bombasi
                break;
            case 7:
                hasar = 100; //mayın 
                break;
        }
      return hasar;
    }
}
