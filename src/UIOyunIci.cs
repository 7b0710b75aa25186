/*
 * Keeps the touch buttons' pressed flags and vector inputs for other scripts to read, and
 * refreshes the HUD: magazine text, weapon icons, grenade count and a fill image that rises from
 * empty to full over a given time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Oyun ici HUD: dokunmatik kontrollerin durumlari ve HUD yazilari/resimleri.
/// </summary>
public class UIOyunIci : MonoBehaviour {

	////////////////////////KONTROLLER (dokunmatik butonlar ve joystickler)
	public Vector3 POZISYON_BUTON;
	public Vector3 ROTASYON_BOTUN;
	public bool KOSMA_BASILI;
	public bool ATES_EDILIYOR_BUTON;
	public bool SARJOR_DEGISTIR_BUTON;
	public bool SILAH_DEGISTIR_BUTON;
	public bool EL_BOMBASI_BUTON;

	////////////////////////LEVEL
	public Text LevelIlerlemeDurumu;
	public Image LevelBitirmeOrani;
	public Text Text_SuankiLevel;

	////////////////////////SILAH
	public Text Text_Sarjor;
	public Image SilahResmi;
	public Image SilahDegistirButonResmi;
	public Sprite[] SilahIkonlari = new Sprite[10];

	////////////////////////AMMUNATION
	public Text Text_ElBombasi;
	public Image AmmunationDolmaResmi;

	public void ToplamMermiSarjorSilahYenile(int kapasite, int sarjor, int silah){
		Text_Sarjor.text = sarjor.ToString () + "/" + kapasite.ToString ();
		SilahResmi.sprite = SilahIkonlari [silah];
	}

	public void ElBombasiTextYenile(int sayi){
		Text_ElBombasi.text = sayi.ToString ();
	}

	public void AmmunationDolmaBaslat(float sure){
		// Stopping by name first means a new call restarts the fill from 0 instead of running two
		// fills at once.
		StopCoroutine ("AmmunationDolma");
		StartCoroutine ("AmmunationDolma", sure);
	}

	IEnumerator AmmunationDolma(float sure){
		float gecen = 0;
		AmmunationDolmaResmi.fillAmount = 0;
		while (gecen < sure) {
			gecen += Time.deltaTime;
			// With sure 2, the fill is 0.25 after 0.5 s, and Clamp01 holds the last frame's
			// overshoot at 1.
			AmmunationDolmaResmi.fillAmount = Mathf.Clamp01 (gecen / sure);
			yield return null;
		}
	}

	public void SilahSecButon(int silah){
		SilahDegistirButonResmi.sprite = SilahIkonlari [silah];
	}
}
