/*
 * Shows a transition panel with one randomly chosen zombie info object, slides the panel toward a
 * target point, and loads the requested scene once it arrives. SahneAc starts the coroutine, and
 * Start must already have run so that myTransform and the static instance are set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIBolumAcVeYuklemeMenusuneGec : MonoBehaviour 
{
	public Image GecisMenusu;
	public Transform hedef;
	public static UIBolumAcVeYuklemeMenusuneGec instance;

	private Transform myTransform;
	public GameObject[] ZombiBilgileri = new GameObject[4];

	// Use this for initialization
	void Start () 
	{
		instance = GetComponent<UIBolumAcVeYuklemeMenusuneGec>();
		myTransform = GecisMenusu.gameObject.transform;

	}

	public void SahneAc(string bolumAdi)
	{
		StartCoroutine(IESahneAc(bolumAdi));
	}

	/// <summary>
	/// The scene loads only once the panel is within 0.05 units of hedef. The Lerp factor grows on
	/// every step, so the panel closes in faster and snaps onto the target once the factor reaches
	/// 1.
	/// </summary>
	IEnumerator IESahneAc(string bolumAdi)
	{
		float Hiz = 2;
		float ilerlemeZamani = Time.deltaTime * Hiz;

		for(int i=0; i<ZombiBilgileri.Length;i++)
		{
			ZombiBilgileri[i].SetActive(false);
		}
		ZombiBilgileri[Random.Range(0,ZombiBilgileri.Length)].SetActive(true);
		GecisMenusu.gameObject.SetActive(true);
		while(Vector3.Magnitude(myTransform.position-hedef.position)>0.05f)
		{
			ilerlemeZamani = ilerlemeZamani + Time.deltaTime* Hiz;
			myTransform.position = Vector3.Lerp(myTransform.position,hedef.position,ilerlemeZamani);
			yield return new WaitForSeconds(0.03f);
		}
		SceneManager.LoadScene(bolumAdi);
		yield return null;
	}

}
