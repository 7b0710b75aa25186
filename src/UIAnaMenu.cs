/*
 * Handles the main menu buttons. Single-player, store and settings switch panels and play a click.
 * Multiplayer starts a Photon connection and polls for it: on success it sets the multiplayer mode
 * and menu, and after about five seconds without a connection it disconnects and shows an error.
 */
using UnityEngine;
using System.Collections;

public class UIAnaMenu : MonoBehaviour {

	public void TekOyunculuAc(){
		// The mode is set before the panels change, so the single-player menu opens with the
		// endless maps submenu shown.
		OyunDurumKontrol.OYUN_MOD = OyunDurumKontrol.OyunMod.SINGLEPLAYER;
		UIMenuDegistirme.instance.Aktiflestir (UIMenuDegistirme.instance.Menu_TekOyunculu);
		UITekOyunculu.instance.Aktiflestir (UITekOyunculu.instance.AltMenu_EndlessHaritalar);
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
		}
	
	public void CokOyunculuAc(){
		StartCoroutine (IPhotonBaglaniliyor());
		PhotonNetworkKontrol.PhotonBaglantiKur ();
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}

	public void StoreAc(){
		UIMenuDegistirme.instance.ArkaPlanDegistir (false);
		UIMenuDegistirme.instance.Aktiflestir (UIMenuDegistirme.instance.Menu_Store);
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}

	public void AyarlarAc(){
		UIMenuDegistirme.instance.Aktiflestir (UIMenuDegistirme.instance.Menu_Ayar);
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}
	public void OyundanCik(){
		Application.Quit ();
	}
	//wait for connecting
	IEnumerator IPhotonBaglaniliyor() {
		
		int i = 0;
		
		UIYuklemeMenusu.instance.YuklemeBaslat ("Connecting");
		// Polls up to 50 times at 0.1 s intervals, about 5 s in all. On connecting, i is reset to
		// 0 before the break so the timeout check below cannot fire.
		while (i < 50) {
			if (PhotonNetwork.connected) {
				
				OyunDurumKontrol.OYUN_MOD = OyunDurumKontrol.OyunMod.MULTIPLAYER;
				
				UIMenuDegistirme.instance.Aktiflestir (UIMenuDegistirme.instance.Menu_CokOyunculu);
				
				i = 0;
				break;
			}
			
			i++;
			
			yield return new WaitForSeconds (0.1f);
			
		}
		
		UIYuklemeMenusu.instance.YuklemeBitir ();
		
		// i reaches 50 only after 50 failed checks.
		if (i == 50) {
			PhotonNetworkKontrol.PhotonBaglantiKes ();
			UIHataMenu.instance.HataMenuAc("WE CAN NOT CONNECT TO SERVER.PLEASE CHECK YOUR INTERNET CONNECTION.");
		}
		
		yield return null;
		
	}
}
