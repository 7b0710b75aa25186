/*
 * Explodes the rocket on contact with a mine detector or an object tagged "Nesneler", or after 0.5
 * s if nothing was hit. Patla shows the explosion and hides the mesh, turns off the explosion's
 * sphere collider 0.5 s later, and destroys the rocket 3 s after that.
 */
using UnityEngine;
using System.Collections;

public class RPGRoket : MonoBehaviour {

	private MeshRenderer roket;
	public GameObject Patlama;
	private bool patladik;

	// Use this for initialization
	void Start () {
		roket=GetComponent<MeshRenderer>();
		patladik=false;
		Invoke("GecikmePatla",0.5f);
	}

	void OnTriggerEnter(Collider col){
		if(col.name.Contains("MayinAlgilayici") || col.tag.Contains("Nesneler") ){
			patladik=true;
			StartCoroutine(Patla());
		}


	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag.Contains("MayinAlgilayici") || col.gameObject.tag.Contains("Nesneler") ){
			patladik=true;
			StartCoroutine(Patla());
		}
		
	}

	private IEnumerator Patla() {
		Patlama.SetActive (true);
		roket.enabled = false;
		yield return new WaitForSeconds (0.5f);
		PatlamaColliderKapa ();
		yield return new WaitForSeconds (3.0f);
		Destroy (gameObject);
		yield return null;
	}


	

	private void PatlamaColliderKapa(){
		Patlama.GetComponent<SphereCollider>().enabled=false;

	}

	private void GecikmePatla(){
		// patladik keeps the timed call from starting a second Patla after a hit.
		if (!patladik) {
			StartCoroutine (Patla ());
		}

	}
}
