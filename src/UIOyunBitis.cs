using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Oyun bitis ekrani: olundu mu hayatta mi kalindi, oldurulen canavarlar ve toplanan altin.
/// Altin store'a eklenir, haritada ulasilan level saklanir.
/// </summary>
public class UIOyunBitis : MonoBehaviour {

	public static UIOyunBitis instance;
	public const int DEAD = 0;
	public const int SURVIVED = 1;

	public Text Text_Sonuc;
	public Text Text_OldurulenZombi;
	public Text Text_OldurulenYeti;
	public Text Text_OldurulenAstro;
	public Text Text_OldurulenSkeleton;
	public Text Text_ToplanilanAltin;

	void Awake () {
		instance = GetComponent<UIOyunBitis>();
	}

	public void OyunBitisMenuAktiflestir(int durum){
		//Oyun zaten bittiyse (ayni karede ikinci olum ya da olumle birlikte SURVIVED) ilk sonuc kalir
		if (OyunDurumKontrol.OYUN_DURUM == OyunDurumKontrol.OyunDurum.MENU)
			return;
		OyunDurumKontrol.OYUN_DURUM = OyunDurumKontrol.OyunDurum.MENU;
		UIMenuDegistirmeOyunIci.instance.Aktiflestir (UIMenuDegistirmeOyunIci.instance.Menu_OyunbitisSingle);

		Text_Sonuc.text = durum == DEAD ? "YOU ARE DEAD" : "YOU HAVE SURVIVED";
		Text_OldurulenZombi.text = OyunIciStaticDegiskenler.OldurulenZombi.ToString ();
		Text_OldurulenYeti.text = OyunIciStaticDegiskenler.OldurulenYeti.ToString ();
		Text_OldurulenAstro.text = OyunIciStaticDegiskenler.OldurulenAstro.ToString ();
		Text_OldurulenSkeleton.text = OyunIciStaticDegiskenler.OldurulenSkeleton.ToString ();
		Text_ToplanilanAltin.text = OyunIciStaticDegiskenler.ToplanilanAltin.ToString ();

		//Toplanan altin store'a
		PlayerPrefs.SetInt (UIStore.PREF_ALTIN_SAYISI, PlayerPrefs.GetInt (UIStore.PREF_ALTIN_SAYISI, 0) + OyunIciStaticDegiskenler.ToplanilanAltin);

		//Haritada ulasilan level, oncekinden yuksekse
		if (UITekOyunculu.SECILEN_HARITA_NO != -1) {
			string pref = HaritaYoneticisi.PREF_HARITADA_KALINAN_LEVEL + UITekOyunculu.SECILEN_HARITA_NO.ToString ();
			int level = Mathf.Min (CanavarGenarator.instance.SuAnkiLevel, CanavarGenarator.instance.LevelSayisi);
			if (level > PlayerPrefs.GetInt (pref, 0)) {
				PlayerPrefs.SetInt (pref, level);
			}
		}
	}

	public void AnaMenuyeDon(){
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
			PhotonNetwork.Disconnect ();
		}
		Application.LoadLevel ("AnaMenu");
	}
}
