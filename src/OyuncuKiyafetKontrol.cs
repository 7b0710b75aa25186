/*
 * Shows exactly one outfit object, chosen by the index saved in PlayerPrefs. In multiplayer the
 * owner sends the choice as a buffered RPC, so other clients, including ones that join later,
 * apply it too.
 */
using UnityEngine;

public class OyuncuKiyafetKontrol : MonoBehaviour {

	PhotonView photonView;
	public GameObject[] OyuncuKiyafetleri = new GameObject[20];

	void Start () {
		KarakterKostumSecP ();
	}

	public void KarakterKostumSecP(){

		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
			photonView = GetComponent<PhotonView>();

			if (photonView.isMine) {

				// When no outfit was saved the default is -1, which leaves every outfit hidden.
				int kostum = PlayerPrefs.GetInt (UIStore.PREF_OYUNCU_KIYAFET, -1);

				// AllBuffered keeps the call so clients that join later still receive this
				// player's outfit.
				photonView.RPC ("KarakterKostumSec", PhotonTargets.AllBuffered, kostum);
			}
		}else{
			int kostum = PlayerPrefs.GetInt (UIStore.PREF_OYUNCU_KIYAFET, -1);

			KarakterKostumSec (kostum);
		}
	}

	[PunRPC]
	public void KarakterKostumSec(int kostum){
		// Everything is hidden first; an index outside 0..Length-1 then leaves nothing visible.
		for (int i = 0; i < OyuncuKiyafetleri.Length; i++) {
			OyuncuKiyafetleri [i].SetActive (false);
		}

		if (kostum >= 0 && kostum < OyuncuKiyafetleri.Length) {
			OyuncuKiyafetleri [kostum].SetActive (true);
		}
	}
}
