/*
 * A bomb that explodes either when it touches an object tagged Zombi or named Saldiri, or on its
 * own half a second after it starts. The explosion hides the mesh, shows the Patlama object, turns
 * off Patlama's sphere collider after 0.5 s and destroys the bomb 3 s later.
 */
using System.Collections;
using UnityEngine;

public class ElBombasi : MonoBehaviour {

    public GameObject Patlama;

    bool patladik;

    MeshRenderer renderer;

    /// <summary>
    /// Başlanginiç reset
    /// </summary>
    void Start() {
        renderer = GetComponent<MeshRenderer>();
        patladik = false;
        // The patladik flag lets GecikmePatla skip the timed explosion once a hit has already set
        // one off.
        Invoke("GecikmePatla", 0.5f);
    }

    /// <summary>
    /// Herhangi bi yere dokunursan patlatma
    /// </summary>
    /// <param name="col"></param>

    void OnTriggerEnter(Collider col) {
        // Contains matches partial text, so any tag that includes Zombi counts as a hit.
        if (col.tag.Contains("Zombi") || col.name.Contains("Saldiri")) {
            patladik = true;
            StartCoroutine(Patla());
        }
    }

    void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag.Contains("Zombi") || col.gameObject.name.Contains("Saldiri")) {
            patladik = true;
            StartCoroutine(Patla());
        }
    }

    void GecikmePatla() {
        if (!patladik) {
            StartCoroutine(Patla());
        }
    }

    /// <summary>
    /// Efekt ve collider olayları
    /// </summary>
    /// <returns></returns>
    IEnumerator Patla() {
        renderer.enabled = false;
        Patlama.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // Turning the collider off after 0.5 s limits how long the blast can touch other objects.
        PatlamaColliderKapa();
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
        yield return null;
    }

    /// <summary>
    /// Önceki patlayan color kapat
    /// </summary>
    void PatlamaColliderKapa() {
        Patlama.GetComponent<SphereCollider>().enabled = false;
    }
}
