/*
 * Spawns the local player at a tagged spawn point. Start hides the spawn points and, in
 * single-player only, spawns at once with a local Instantiate at point 0. In multiplayer,
 * OyuncuOlustur has to be called later; it spawns over Photon, putting the master client at point
 * 0 and any other client at point 1.
 */
using UnityEngine;

public class OyuncuGenarate : MonoBehaviour {
	public GameObject OyuncuPrefab;
	public GameObject CameraPrefab;
	public GameObject[] OyuncuDogusNoktalari=new GameObject[4];

	// Use this for initialization
	void Start () {
		// The Inspector array is replaced by every object with this tag, so indices 0 and 1 depend
		// on the order the search returns.
		OyuncuDogusNoktalari=GameObject.FindGameObjectsWithTag("OyuncuNoktalari");
		for(int i=0;i<OyuncuDogusNoktalari.Length;i++){
			OyuncuDogusNoktalari[i].GetComponent<MeshRenderer>().enabled=false;
		}
		if(OyunDurumKontrol.OYUN_MOD==OyunDurumKontrol.OyunMod.SINGLEPLAYER){
			OyuncuOlustur();

		}



	}
	
	public void OyuncuOlustur(){
		if(OyunDurumKontrol.OYUN_MOD==OyunDurumKontrol.OyunMod.MULTIPLAYER){
			OyuncuOlusturMultiplayer();
			
		}else{
			OyuncuOlusturSingleplayer();
		}
	}

	private void OyuncuOlusturMultiplayer(){
		GetComponent<OyunIciPhotonNetworkKontrol>().OYUNCU_OLU=false;
		int dogusNoktasi=0;
		if(!PhotonNetwork.isMasterClient)
			dogusNoktasi=1;
		PhotonNetwork.Instantiate("Oyuncu",OyuncuDogusNoktalari[dogusNoktasi].transform.position,Quaternion.identity, 0);
	}

	private void OyuncuOlusturSingleplayer(){
		Instantiate (OyuncuPrefab, OyuncuDogusNoktalari [0].transform.position, Quaternion.identity);
	}
}
