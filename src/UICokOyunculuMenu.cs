/*
 * Runs the multiplayer menu with three sub-panels: choose action, create a game with a map picker,
 * and join by name. Start sums the levels reached per map from PlayerPrefs, and that sum decides
 * which maps HaritaSec can step to. Creating or joining calls PhotonNetworkKontrol and then polls
 * PhotonNetwork.room for about five seconds, loading the "CokOyunculu" scene on success or opening
 * the error menu on timeout. The creator also sends the chosen map number to the other players as
 * a buffered RPC.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UICokOyunculuMenu : MonoBehaviour {
	private int suan_secili_harita;
	public InputField OyunAdi;
	public GameObject AltMenu_SecmeButonlari;
	public GameObject AltMenu_CreateGameHaritaSec;
	public GameObject AltMenu_JoinGame;
	/// <summary>
	/// The sum of stored levels over all maps, compared against each map's required points in
	/// HaritaAcikMi.
	/// </summary>
	private int toplamLevel;
	public InputField katinacakOda;
	public GameObject[] Haritalar=new GameObject[6];

	// Use this for initialization
	void Start () {
		Aktiflestir (AltMenu_SecmeButonlari);
		suan_secili_harita = 0;
		for (int i=0; i<UITekOyunculu.instance.HaritaKalinanLeveller.Length; i++) {
			// Also fills the single-player menu's per-map labels; map 2 reads the key prefix
			// followed by "2".
			UITekOyunculu.instance.HaritaKalinanLeveller[i].text="Level "+PlayerPrefs.GetInt(HaritaYoneticisi.PREF_HARITADA_KALINAN_LEVEL + i.ToString(),0);
			toplamLevel+=PlayerPrefs.GetInt(HaritaYoneticisi.PREF_HARITADA_KALINAN_LEVEL + i.ToString(),0);
		}
		// Only the first map preview is shown, matching suan_secili_harita = 0.
		for(int i=1;i<Haritalar.Length;i++){
			Haritalar[i].SetActive(false);
		}
		Haritalar[0].SetActive(true);

	}

	public void Aktiflestir(GameObject menu){
		AltMenu_SecmeButonlari.SetActive(false);
		AltMenu_CreateGameHaritaSec.SetActive(false);
		AltMenu_JoinGame.SetActive(false);
		menu.SetActive (true);

	}

	public void AnaMenuyeDon(){
		// From the top-level panel this returns to the main menu; from a sub-panel it returns to
		// the top-level panel.
		if (AltMenu_SecmeButonlari.activeSelf) {
			UIMenuDegistirme.instance.Aktiflestir (UIMenuDegistirme.instance.Menu_Ana);

		} else {
			Aktiflestir (AltMenu_SecmeButonlari);
		}

		MenuSesleri.instance.Cal (MenuSesleri.instance.GeriDonButonClick);
	}

	public void OyunKurMenuAc(){
		Aktiflestir (AltMenu_CreateGameHaritaSec);

	}

	public void OyunKur(){
		// StartCoroutine runs the poll's first room check at once, before OyunKur below is called;
		// later checks follow every 0.1 s.
		StartCoroutine (IPhotonOdaKuruluyor ());

		// The default name is the player name plus a number from 0 to 29999. Any input with
		// non-whitespace text replaces it, and that text is used untrimmed.
		string oyunAd=PhotonNetwork.playerName+Random.Range(0,30000).ToString();
		if(OyunAdi.text.Trim()!=string.Empty)
			oyunAd=OyunAdi.text;
		PhotonNetworkKontrol.OyunKur (oyunAd);
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}

	public void RastgeleOyunaKatil(){
		PhotonNetworkKontrol.RastgeleOyunaKatil ();
		StartCoroutine (IERastgeleKatil ());
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}

	IEnumerator IERastgeleKatil() {
		
		int i = 0;
		
		UIYuklemeMenusu.instance.YuklemeBaslat ("SEARCHING");
		// 50 polls at 0.1 s take about 5 s. OyunaKatil also uses this poll, so a failed join by
		// name shows the same message.
		while (i < 50) {
			if (PhotonNetwork.room!=null) {
				UIBolumAcVeYuklemeMenusuneGec.instance.SahneAc ("CokOyunculu");
				break;
			}
			
			i++;
			
			yield return new WaitForSeconds (0.1f);
			
		}
		
		UIYuklemeMenusu.instance.YuklemeBitir ();
		
		if (i == 50) {
			UIHataMenu.instance.HataMenuAc("THERE IS NO GAME AVAIBLE.");
		}
		
		yield return null;
		
	}

	//EditText Join Game
	public void OyunaKatilMenuAc(){
		Aktiflestir (AltMenu_JoinGame);
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}

	public void OyunaKatil(){
		PhotonNetworkKontrol.OyunaKatil (katinacakOda.text);
		StartCoroutine (IERastgeleKatil ());
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}	
	//wait for creation
	IEnumerator IPhotonOdaKuruluyor() {
		
		int i = 0;
		
		UIYuklemeMenusu.instance.YuklemeBaslat ("Creating");
		while (i < 50) {
			if (PhotonNetwork.room != null) {
				// OthersBuffered keeps the call on the room, so players who join later also
				// receive the map number. This needs a PhotonView on this object.
				GetComponent<PhotonView>().RPC("OynananMapGonderildi",PhotonTargets.OthersBuffered, UITekOyunculu.SECILEN_HARITA_NO);
			
				UIBolumAcVeYuklemeMenusuneGec.instance.SahneAc ("CokOyunculu");
				
				break;
			}
			
			i++;
			
			yield return new WaitForSeconds (0.1f);
			
		}
		
		UIYuklemeMenusu.instance.YuklemeBitir ();
		
		if (i == 50) {
			
			UIHataMenu.instance.HataMenuAc("GAME CREATING FAILED.");
		}
		
		yield return null;
	}

	[PunRPC]
	private void OynananMapGonderildi(int secili){
		UITekOyunculu.SECILEN_HARITA_NO=secili;
	}


	/// <summary>
	/// -1 moves to the previous map and 1 to the next, without wrapping; other values do nothing. A
	/// move happens only if the neighbour exists and is unlocked, so -1 at map 0 is ignored.
	/// </summary>
	public void HaritaSec(int yon){
		if(yon==-1){
			if(suan_secili_harita >=1 && HaritaAcikMi(suan_secili_harita -1)){
				for(int i=0;i<Haritalar.Length;i++){
					Haritalar[i].SetActive(false);
				}
				suan_secili_harita--;
				Haritalar[suan_secili_harita].SetActive(true);
				UITekOyunculu.SECILEN_HARITA_NO=suan_secili_harita;
				MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
			}
		}else if(yon==1){
			if(suan_secili_harita < Haritalar.Length - 1 && HaritaAcikMi(suan_secili_harita +1)){
				for(int i=0;i<Haritalar.Length;i++){
					Haritalar[i].SetActive(false);
				}
				suan_secili_harita++;
				Haritalar[suan_secili_harita].SetActive(true);
				UITekOyunculu.SECILEN_HARITA_NO=suan_secili_harita;
				MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
			}
		}
		
	}


	/// <summary>
	/// A map is unlocked when the level total is at least its required points; a total of 12
	/// against a requirement of 10 unlocks it.
	/// </summary>
	private bool HaritaAcikMi(int i){
		if(toplamLevel >= UITekOyunculu.instance.HaritaIcinGerekenLevelPointleri[i]){
			
			return true;
		}else{
			return false;
		}
	}





}
