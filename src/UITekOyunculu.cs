/*
 * Runs the single-player map list: a map opens only when the levels saved for all maps add up to
 * its required points, after which single-player mode and the map number are stored statically and
 * the single-player scene opens; otherwise only the back sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tek oyunculu menu: harita listesi. Acik bir harita secilince oyun sahnesi tek oyunculu acilir.
/// </summary>
public class UITekOyunculu : MonoBehaviour {

	public static UITekOyunculu instance;
	//Secilen harita yoksa -1
	public static int SECILEN_HARITA_NO = -1;

	public GameObject AltMenu_EndlessHaritalar;
	public Text[] HaritaKalinanLeveller = new Text[6];
	public int[] HaritaIcinGerekenLevelPointleri = new int[6];

	void Awake () {
		instance = GetComponent<UITekOyunculu>();
	}

	public void Aktiflestir(GameObject menu){
		AltMenu_EndlessHaritalar.SetActive (false);
		menu.SetActive (true);
	}

	public void HaritaSec(int harita){
		// Haritalarda kalinan levellerin toplami, haritanin istedigi level pointine ulasmali.
		int toplamLevel = 0;
		// Sums one saved level per entry of HaritaKalinanLeveller: saved levels 3, 2 and 0 give 5,
		// which opens a map needing 5 but not one needing 6.
		for (int i = 0; i < HaritaKalinanLeveller.Length; i++) {
			toplamLevel += PlayerPrefs.GetInt (HaritaYoneticisi.PREF_HARITADA_KALINAN_LEVEL + i.ToString (), 0);
		}
		if (toplamLevel >= HaritaIcinGerekenLevelPointleri [harita]) {
			OyunDurumKontrol.OYUN_MOD = OyunDurumKontrol.OyunMod.SINGLEPLAYER;
			SECILEN_HARITA_NO = harita;
			MenuSesleri.instance.Cal (MenuSesleri.instance.BolumSecButonClick);
			UIBolumAcVeYuklemeMenusuneGec.instance.SahneAc ("TekOyunculu");
		} else {
			MenuSesleri.instance.Cal (MenuSesleri.instance.GeriDonButonClick);
		}
	}

	public void AnaMenuyeDon(){
		UIMenuDegistirme.instance.Aktiflestir (UIMenuDegistirme.instance.Menu_Ana);
		MenuSesleri.instance.Cal (MenuSesleri.instance.GeriDonButonClick);
	}
}
