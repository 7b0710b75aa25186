/*
 * Keeps the sound, music, language and auto-attack settings in PlayerPrefs and shows them on
 * screen. Each handler writes its new value and then calls AyarlarUpdate, which reads every key
 * back, fills the percentage labels, sets both AudioSource volumes, and shows one language object
 * and one auto-attack object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAyarlar : MonoBehaviour {
	public Text Text_SesYuzde;
	public Text Text_MuzikYuzde;
	public AudioSource MuzikGenelSource;
	public AudioSource SoundGenelSource;
	public string PREF_SES = "PREF_SES";
	public string PREF_MUZIK = "PREF_MUZIK";
	public string PREF_DIL = "PREF_DIL";
	public string PREF_AUTO_SALDIR = "AUTO_SALDIR";
	public GameObject[] Diller=new GameObject[4];
	public GameObject[] AutoAtak=new GameObject[2];


	// Use this for initialization
	void Start () {
		AyarlarUpdate ();
	}

	public void AnaMenuyeDon(){
		UIMenuDegistirme.instance.Aktiflestir (UIMenuDegistirme.instance.Menu_Ana);
		MenuSesleri.instance.Cal (MenuSesleri.instance.GeriDonButonClick);
	}

	void AyarlarUpdate(){
		// Missing keys default to auto-attack 1, sound and music 100, and language 0. atak and dil
		// are used directly as indices, so they must be 0–1 and 0 to Diller.Length-1.
		int atak = PlayerPrefs.GetInt (PREF_AUTO_SALDIR, 1);
		int ses = PlayerPrefs.GetInt (PREF_SES, 100);
		int muzik= PlayerPrefs.GetInt (PREF_MUZIK, 100);
		int dil= PlayerPrefs.GetInt (PREF_DIL, 0);
		Text_SesYuzde.text = "%" + ses.ToString ();
		Text_MuzikYuzde.text = "%" + muzik.ToString ();
		// A stored 35 becomes a volume of 0.35.
		SoundGenelSource.volume = (ses / 100.0f);
		MuzikGenelSource.volume = (muzik / 100.0f);
		for (int i=0; i<Diller.Length; i++) {
			Diller[i].SetActive(false);
		}
		Diller [dil].SetActive (true);
		AutoAtak [0].SetActive (false);
		AutoAtak [1].SetActive (false);
		AutoAtak [atak].SetActive (true);
	}


	/// <summary>
	/// -1 steps to the next language and -2 to the previous one, both wrapping. With four
	/// languages, index 3 with -1 goes to 0, and index 0 with -2 goes to 3.
	/// </summary>
	public void Dildegistir(int dil){
		if(dil==-1){
			if(PlayerPrefs.GetInt (PREF_DIL, 0)<Diller.Length-1){
				PlayerPrefs.SetInt (PREF_DIL,PlayerPrefs.GetInt (PREF_DIL, 0)+1);
			}else{
				PlayerPrefs.SetInt (PREF_DIL,0);

			}
		}else if(dil==-2){
			if(PlayerPrefs.GetInt (PREF_DIL, 0)>0){
				PlayerPrefs.SetInt (PREF_DIL,PlayerPrefs.GetInt (PREF_DIL, 0)-1);
			}else{
				PlayerPrefs.SetInt (PREF_DIL,Diller.Length-1);
			}

		}else{

			// Any other value is the language's own index.
			PlayerPrefs.SetInt (PREF_DIL,dil);
		}

		// AyarlarUpdate runs after the write so the shown object matches the new index
		// immediately.
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
		AyarlarUpdate ();
	}

	public void AtakDurumunuDegistir(int i){

		// The value is stored unchecked and later used as an index into AutoAtak, so only 0 or 1
		// fit.
		PlayerPrefs.SetInt (PREF_AUTO_SALDIR,i);
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
		AyarlarUpdate ();
	}

	public void SesDurumunuArttir(){
		// Starting from 100 or 0, steps of 5 land exactly on the bounds: 95 goes to 100, and then
		// this check blocks further increases.
		if (PlayerPrefs.GetInt (PREF_SES, 100) < 100) {
			PlayerPrefs.SetInt (PREF_SES, PlayerPrefs.GetInt (PREF_SES, 100) + 5);
			MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
		}
		AyarlarUpdate ();
	}

	public void SesDurumunuAzalt(){
		// The lower bound works the same way: 5 goes to 0, and then decreases stop.
		if (PlayerPrefs.GetInt (PREF_SES, 100) >0) {
			PlayerPrefs.SetInt (PREF_SES, PlayerPrefs.GetInt (PREF_SES, 100) -5);
			MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
		}
		AyarlarUpdate ();

	}

	public void MuzikDurumunuArttir(){
		if (PlayerPrefs.GetInt (PREF_MUZIK, 100) < 100) {
			PlayerPrefs.SetInt (PREF_MUZIK, PlayerPrefs.GetInt (PREF_MUZIK, 100) + 5);
			MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
        }
		AyarlarUpdate ();
	}

	public void MuzikDurumunuAzalt(){
		if (PlayerPrefs.GetInt (PREF_MUZIK, 100) >0) {
			PlayerPrefs.SetInt (PREF_MUZIK, PlayerPrefs.GetInt (PREF_MUZIK, 100) - 5);
			MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
		}
		AyarlarUpdate ();
	}

	public void SesDurumunuDegistir(){
		// Turns the sound off (0), or back on at full level (100), in the key the percentage buttons use.
		PlayerPrefs.SetInt(PREF_SES,PlayerPrefs.GetInt(PREF_SES, 100)==0? 100:0);
		AyarlarUpdate();
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}

	public void MuzikDurumunuDegistir(){
		// Mirrors the sound toggle: any nonzero music level goes to 0, and 0 goes back to 100, so
		// 40 becomes 0 and then 100.
		PlayerPrefs.SetInt(PREF_MUZIK,PlayerPrefs.GetInt(PREF_MUZIK, 100)==0? 100:0);
		AyarlarUpdate();
		MenuSesleri.instance.Cal (MenuSesleri.instance.ButonClick);
	}
}
