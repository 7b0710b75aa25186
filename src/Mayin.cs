using System.Collections;
using UnityEngine;

public class Mayin : MonoBehaviour {

    //Mayin objesi
    public GameObject mayin;
    //Patlama objesi
    public GameObject Patlama;

    //Birden fazla patlamasın diye
    bool patladik;

    /// <summary>
    /// Herhangi bi yere dokunursan patlatma
    /// </summary>
    /// <param name="col"></param>
    void OnTriggerEnter(Collider col) {
        // Triggers match on the collider's name, while collisions below match on its tag.
        if (col.name.Contains("MayinAlgilayici") && !patladik) {
            patladik = true;
            StartCoroutine(Patla());
        }
    }

    void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag.Contains("MayinAlgilayici") && !patladik) {
            patladik = true;
            StartCoroutine(Patla());
        }
    }

    /// <summary>
    /// Efekt ve collider olayları
    /// </summary>
    /// <returns></returns>
    IEnumerator Patla() {
        // There is no timer, so the mine waits until it is detected.
        Patlama.SetActive(true);
        
        yield return new WaitForSeconds(0.5f);
        PatlamaColliderKapa();
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
        yield return null;
    }

    /// <summary>
    /// Önceki patlayan mayını kapat
    /// </summary>
    void PatlamaColliderKapa() {
        // The mine body is hidden together with the blast collider, 0.5 s after detection.
        mayin.SetActive(false);
        Patlama.GetComponent<SphereCollider>().enabled = false;
    }
}
