/*
 * Provides an error popup reached through a static instance set in Start; HataMenuAc writes the
 * message and shows the panel, and Kapat hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHataMenu : MonoBehaviour {
	public static UIHataMenu instance;
	public GameObject HataMenu;
	public Text Mesaj;
	// Use this for initialization
	void Start () {
		instance = GetComponent<UIHataMenu>();


	}
	public void HataMenuAc(string mes){
		Mesaj.text=mes;
		HataMenu.gameObject.SetActive (true);
	}

	public void Kapat(){
		HataMenu.gameObject.SetActive (false);
	}



}
