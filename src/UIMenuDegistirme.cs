/*
 * Switches top-level menu panels through a static instance set in Start. Aktiflestir hides the six
 * panels listed in TumMenuleriDeAktiflestir and then shows the one passed in. The background panel
 * is not among them and changes only through ArkaPlanDegistir. Start shows the background and the
 * main menu.
 */
using UnityEngine;

public class UIMenuDegistirme : MonoBehaviour {


	public static UIMenuDegistirme instance;
	public GameObject Menu_Ana;
	public GameObject Menu_Ayar;
	public GameObject Menu_Store;
	public GameObject Menu_CokOyunculu;
	public GameObject Menu_TekOyunculu;
	public GameObject Menu_Hata;
	public GameObject Menu_ArkaPlan;
	// Use this for initialization
	void Start () {
		instance = GetComponent<UIMenuDegistirme>();
		ArkaPlanDegistir (true);
		Aktiflestir(Menu_Ana);

	}

	public void ArkaPlanDegistir(bool deger){
		Menu_ArkaPlan.SetActive (deger);
	}

	public void Aktiflestir(GameObject menu){
		// Hiding everything first means callers need not know which panel was open.
		TumMenuleriDeAktiflestir ();
		menu.SetActive (true);
		
	}

	private void TumMenuleriDeAktiflestir(){
		Menu_Ana.SetActive (false);
		Menu_Ayar.SetActive (false);
		Menu_Store.SetActive (false);
		Menu_CokOyunculu.SetActive (false);
		Menu_TekOyunculu.SetActive (false);
		Menu_Hata.SetActive (false);
	}



}
