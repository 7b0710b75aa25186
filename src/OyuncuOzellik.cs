/*
 * Applies the player's chosen store perk once in Awake, for the local player or always in single
 * player, then reads two control options from PlayerPrefs. Perks scale values on the camera
 * follower and weapon controller in place.
 */
using UnityEngine;
using UnityEngine.UI;

public	class OyuncuOzellik : MonoBehaviour {

	////////////////////////DEGISKENLER
	public float GeriYurumeHizi;
	public float Can;
	public float Dayaniklilik;

	public float DayaniklikilArtisiPS;


	public Text Text_Isim;
	
	////////////////////////DEGISKENLER
	public bool POZ_HAREKET_EKSENİ_SELF = false;
	public bool AUTO_SALDIR = false;

	void Awake()
	{
		if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER || GetComponent<PhotonView>().isMine)
		{
			PerkiAta();
		}
		// Stored as ints. The axis option defaults off (0) and auto attack defaults on (1).
		POZ_HAREKET_EKSENİ_SELF = PlayerPrefs.GetInt("POZ_HAREKET_EKSENİ_SELF",0) == 1 ? true : false;
		AUTO_SALDIR = PlayerPrefs.GetInt("AUTO_SALDIR",1) == 1 ? true : false;
	}


	private void PerkiAta()
	{

		// -1 when no perk is stored, which matches no branch and leaves every value unchanged.
		int perk = PlayerPrefs.GetInt(UIStore.PREF_SECILEN_PERK,-1);
		if(perk == 0)
		{
			// Needs an object named GENEL_SCRIPTLER that carries OyuncuKameraTakip.
			OyuncuKameraTakip kamera = GameObject.Find("GENEL_SCRIPTLER").GetComponent<OyuncuKameraTakip>();
			kamera.kameraBaslangicPozisyonu *= 1.2f;
			OyuncuSilahKontrol silah = GetComponent<OyuncuSilahKontrol>();
			for(int i = 0; i < silah.SilahMenzil.Length; i++)
			{
				silah.SilahMenzil[i]*= 1.2f;
			}
		}
		else if(perk == 1)
		{
			OyuncuSilahKontrol silah = GetComponent<OyuncuSilahKontrol>();
			for(int i = 0; i < silah.SilahaGoreYurumeHizi.Length; i++)
			{
				// Speeds keep their fractions, e.g. 3.5 becomes 4.375.
				silah.SilahaGoreYurumeHizi[i] = silah.SilahaGoreYurumeHizi[i]*1.25f;
			}
		}
		else if(perk == 2)
		{
			// Truncated toward zero: 75 becomes 112, not 112.5.
			Can = (int)(Can*1.5f);
		}	        		
		else if(perk == 3)
		{
			OyuncuSilahKontrol silah = GetComponent<OyuncuSilahKontrol>();
			for(int i = 0; i < silah.SilahSarjorKapasitesi.Length; i++)
			{
				// Also truncated: a capacity of 7 becomes 10, from 10.5.
				silah.SilahSarjorKapasitesi[i] = (int)(silah.SilahSarjorKapasitesi[i]*1.5f);
			}
		}
	}
}
