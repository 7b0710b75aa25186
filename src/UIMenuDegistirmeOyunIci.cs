/*
 * Controls which in-game menu panel is visible: Aktiflestir hides all five panels and then shows
 * the given one. Start marks the game state as playing and opens the game panel in single player,
 * or the multiplayer lobby otherwise.
 */
using UnityEngine;

public class UIMenuDegistirmeOyunIci : MonoBehaviour 
{
	public static UIMenuDegistirmeOyunIci instance;
	
	public GameObject Menu_Pause;			
	public GameObject Menu_Oyun;
	public GameObject Menu_Ayar;
	public GameObject Menu_OyunbitisSingle;
	public GameObject Menu_MultiplayerGiris;
	
	
	// Use this for initialization
	void Start ()
	{
		OyunDurumKontrol.OYUN_DURUM = OyunDurumKontrol.OyunDurum.OYUN;
		instance = GetComponent<UIMenuDegistirmeOyunIci>();
		if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
			Aktiflestir(Menu_Oyun);
		else
			Aktiflestir(Menu_MultiplayerGiris);

	}
	
	public void Aktiflestir(GameObject menu)
	{
		TumMenuleriDeAktiflestir();
		menu.SetActive(true);
	}
	
	void TumMenuleriDeAktiflestir()
	{
		Menu_Pause.SetActive(false);
		Menu_Oyun.SetActive(false);
		Menu_Ayar.SetActive(false);
		Menu_OyunbitisSingle.SetActive(false);
		Menu_MultiplayerGiris.SetActive(false);
	}
}
