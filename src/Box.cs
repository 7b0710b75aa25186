/*
 * A pickup box that is collected once, either when a player's trigger enters it or automatically
 * after 20 seconds. Collection hides the mesh, flies its icon upward, and then removes the box.
 */
using UnityEngine;
using System.Collections;

public class Box : MonoBehaviour
{
    public Transform AlindiIcon;

    private Transform myTransform;
    private bool alindi;

    private MeshRenderer renderer;

    void Start()
    {
        renderer = GetComponent<MeshRenderer>();
        myTransform = transform;
        alindi = false;

        // Auto-collects after 20 seconds if no player has taken the box first.
        Invoke("GecikmeliAlindi", 20);
    }

    IEnumerator Dusus()
    {
        float Hiz = 0.0025f;

        float ilerlemeZamani = Time.deltaTime * Hiz;
        while (Vector3.Distance(myTransform.position, new Vector3(myTransform.position.x, 1f, myTransform.position.z)) > 0.01f)
        {
            if (OyunDurumKontrol.OYUN_DURUM == OyunDurumKontrol.OyunDurum.OYUN)
            {
                myTransform.position = Vector3.Lerp(myTransform.position, new Vector3(myTransform.position.x, 0.25f, myTransform.position.z), ilerlemeZamani);
                ilerlemeZamani += Time.deltaTime * Hiz;
            }

            yield return null;
        }
        yield return null;
    }

    void OnTriggerEnter(Collider col)
    {
        // A substring match, so any tag containing "Oyuncu" counts. The alindi flag keeps this
        // path and GecikmeliAlindi from both starting Alindi.
        if (col.tag.Contains("Oyuncu") && !alindi)
        {
            alindi = true;

            StartCoroutine(Alindi());
        }
    }

    void GecikmeliAlindi()
    {
        if(!alindi)
        {
            alindi = true;

            StartCoroutine(Alindi());
        }
    }

    IEnumerator Alindi()
    {
        renderer.enabled = false;

        // Raises the icon at 10 units per second in world space until its world y reaches 10.
        while (AlindiIcon.position.y < 10)
        {
            AlindiIcon.Translate(0, Time.deltaTime * 10, 0, Space.World);
            yield return null;
        }

        // Online, only the master may take the box off the network; every other client removes
        // its own copy.
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER && PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.Destroy(gameObject);
        }
        else {
            Destroy(gameObject);
        }

        yield return null;
    }
}
