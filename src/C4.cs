/*
 * Explodes the charge when PatlaButon is called. The explosion's sphere collider and the mine stay
 * active for only 0.5 s, and the whole object is destroyed 3 s after that.
 */
using UnityEngine;
using System.Collections;

public class C4 : MonoBehaviour
{
    public GameObject ui;
    public GameObject mayin;
    public GameObject Patlama;

    private bool patladik;

    IEnumerator Patla()
    {
        ui.SetActive(false);

        Patlama.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        PatlamaColliderKapa();

        yield return new WaitForSeconds(3f);


        Destroy(this.gameObject);
        yield return null;
    }

    private void PatlamaColliderKapa()
    {
        mayin.SetActive(false);
        Patlama.GetComponent<SphereCollider>().enabled = false;
    }

    public void PatlaButon()
    {
        patladik = true;
        StartCoroutine(Patla());
    }
}
