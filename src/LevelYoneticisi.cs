/*
 * Shows a level-change message on a UI Text that grows, stays on screen, then shrinks. In single
 * player the animation runs on this device only. Otherwise it goes out as a Photon RPC to all
 * players, and the sender runs it too.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelYoneticisi : MonoBehaviour
{
    public static LevelYoneticisi instance;
    public Text LevelGecisText;
    static Text LevelGecisTextS;
    private PhotonView photonView;

    void Awake()
    {
        instance = GetComponent<LevelYoneticisi>();
        photonView = GetComponent<PhotonView>();
    }

    void Start()
    {
        LevelGecisTextS = LevelGecisText;
    }

    public void LevelGecisTextesitle(string yazi)
    {
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
        {
            LevelGecisYaziEsitleP(yazi);
        }
        else
        {
            photonView.RPC("LevelGecisYaziEsitleP", PhotonTargets.All, yazi);
        }


    }
    [PunRPC]
    void LevelGecisYaziEsitleP(string yazi)
    {
        // Stopping earlier coroutines lets a new message restart the animation, so two animations
        // never change the scale at the same time.
        StopAllCoroutines();
        StartCoroutine(LevelYazisi(yazi));
    }


    IEnumerator LevelYazisi(string yazi)
    {
        Transform trans = LevelGecisText.gameObject.transform;
        trans.localScale = new Vector3(0.1f, 0.1f, 0);
        LevelGecisText.text = yazi;
        //yavas Büyüt
        while (trans.localScale.x < 1)
        {
            // Each step adds 0.075 every 0.05 s, so growing from 0.1 past 1 takes about 12 steps,
            // roughly 0.6 s.
            trans.localScale += new Vector3(0.075f, 0.075f, 0);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(2);
        //Küçült
        while (trans.localScale.x > 0.1f)
        {
            trans.localScale -= new Vector3(0.075f, 0.075f, 0);
            yield return new WaitForSeconds(0.05f);
        }
        LevelGecisText.text = string.Empty;

        yield return null;
    }
}
