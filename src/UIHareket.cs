/*
 * Slides a UI element from its scene position to a marker object's position each time the element
 * is enabled. When it is disabled, the element is put back at its start position, so the next
 * enable replays the slide.
 */
using UnityEngine;
using System.Collections;

public class UIHareket : MonoBehaviour 
{
	public GameObject HedefPozisyonObje;

	public float Hiz;
	private Transform myTransform;

	private Vector3 UIBaslangicPoz;
	private Vector3 UIHedefPoz;

	void Awake()
	{
		myTransform = transform;

	}

	// Use this for initialization
	void Start () 
	{
		UIBaslangicPoz 	= myTransform.position;
		UIHedefPoz		= HedefPozisyonObje.transform.position;
		HedefPozisyonObje.SetActive(false);
		// On the first enable, OnEnable runs before Start, while UIHedefPoz is still the zero
		// vector. Calling it again here restarts the slide toward the captured target.
		OnEnable();
	}

	void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(HedefYereYerles(UIHedefPoz));
	}

	void OnDisable()
	{
		myTransform.position = UIBaslangicPoz;
		StopAllCoroutines();
	}
	
	IEnumerator HedefYereYerles(Vector3 hedef)
	{
		float ilerlemeZamani = Time.deltaTime * Hiz;
		while(Vector3.Magnitude(myTransform.position-hedef)>0.05f)
		{
			ilerlemeZamani = ilerlemeZamani + Time.deltaTime* Hiz;
			myTransform.position = Vector3.Lerp(myTransform.position,hedef,ilerlemeZamani);
			yield return new WaitForSeconds(0.03f);
		}
		yield return null;
	}
}
