/*
 * Drives the shop menu: a rotating preview character, sub-menus for costumes, weapons, perks and
 * ammunition, and purchases paid from a gold balance. All state lives in PlayerPrefs: the gold
 * count, an ownership flag per item stored under a key prefix plus the item index, and a chosen
 * index per category. Each buy or select handler checks gold and ownership, writes PlayerPrefs,
 * plays a click or back sound, and then calls a refresh method that rewrites price texts and buy
 * labels from PlayerPrefs. Start must capture each buy label's original position before the first
 * refresh, because refreshes place owned labels relative to it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIStore : MonoBehaviour
{
	/// <summary>
	/// These are PlayerPrefs keys and key prefixes. Ownership keys append an index; for example,
	/// PREF_PERK plus 2 gives "PREF_PERK2".
	/// </summary>
	public static string PREF_OYUNCU_KIYAFET         = "PREF_OYUNCU_KIYAFET";
	public static string PREF_ALTIN_SAYISI           = "PREF_ALTIN_SAYISI";
	public static string PREF_PERK                   = "PREF_PERK";
	public static string PREF_SECILEN_PERK           = "PREF_SECILEN_PERK";
	public static string PREF_AMMUNATION             = "PREF_AMMUNATION";
	public static string PREF_SECILEN_AMMUNATION     = "PREF_SECILEN_AMMUNATION";
	/// <summary>
	/// There is one ownership key per weapon slot, 0 to 5, matching the six entries of the weapon
	/// price and label arrays.
	/// </summary>
	public static string[] PREF_SILAHLAR             = {"PREF_M4","PREF_AK47","PREF_SHOTGUN","PREF_SUBMACHINE","PREF_PISTOL","PREF_MINIGUN" };
	public static string PREF_OYUNCU_KIYAFET_ACIK_MI = "PREF_OYUNCU_KIYAFET_ACIK_MI";

	public Color SatinAlColor;
	private int SECILI_SILAH;
	private int SECIL_KOSTUM;
	private bool OyuncuSagaDondurme;
	private bool OyuncuSolaDondurme;


	public Transform StoreOyuncu;
	public Text AltinSayisi;
	public Text KiyafetFiyat;
	public Text KiyafetSatinAl;
	/// <summary>
	/// This is the base position of the costume buy label, captured in Start. An owned costume
	/// raises the label above this point, and an unowned one returns it here.
	/// </summary>
	private Vector3 KiyafetSatinAlBaslangicPoz;
	public GameObject KiyafetKilit;
	public GameObject[] OyuncuKiyafetleri   = new GameObject[20];
	public int[] OyuncuKiyafetleriFiyatDeger= new int[20];
	public GameObject altMenu_CharacterCustimize;
	public GameObject altMenu_Weapons;
	public GameObject altMenu_PowerUp;
	public GameObject altMenu_Ammunation;

	public Text[] SilahFiyatlari            = new Text[6];
	public Text[] SilahSatinAl              = new Text[6];
	public int[] SilahFiyatlariDeger        = new int[6];
	private Vector3[] SilahSatinAlBaslangicPozlari = new Vector3[6];

	private Vector3 StoreOyuncuBaslangic;

	public GameObject[] SecilenPerkResmi    = new GameObject[4];
	public Text[] PerkFiyatlari             = new Text[4];
	public Text[] PerkSatinAl               = new Text[4];
	public int[] PerkFiyatlariDeger         = new int[4];
	private Vector3[] PerkSatinAlBaslangicPozlari = new Vector3[4];

	public GameObject[] SecilenAmmunationResmi    = new GameObject[4];
	public Text[] AmmunationFiyatlari             = new Text[4];
	public Text[] AmmunationSatinAl               = new Text[4];
	public int[] AmmunationFiyatlariDeger         = new int[4];
	private Vector3[] AmmunationSatinAlBaslangicPozlari = new Vector3[4];

	void Start () 
	{
		StoreOyuncuBaslangic     = StoreOyuncu.position;
		OyuncuSagaDondurme       = false;
		OyuncuSolaDondurme       = false;
		// Reapplying the saved primary weapon also writes it back to PlayerPrefs after SilahSec
		// wraps it into 0 to 5.
		SECILI_SILAH             = PlayerPrefs.GetInt(OyuncuSilahKontrol.PREF_BIRINCIL_SILAH_NO, OyuncuSilahKontrol.DEFAULT_BIRINCIL_SILAH);
		SilahSec(SECILI_SILAH);
		OyuncuStoreAnimator.instance.SilahSec(SECILI_SILAH);
		AltMenuSec(1);
		// This is captured before KarakterMenuYenile runs, since that method moves this label.
		KiyafetSatinAlBaslangicPoz  = KiyafetSatinAl.rectTransform.position;
		AltinSayisi.text         = PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0).ToString();

		// -1 means no costume and is the default when nothing has been saved.
		SECIL_KOSTUM             = PlayerPrefs.GetInt(PREF_OYUNCU_KIYAFET, -1);
		for(int i =0; i< SilahSatinAlBaslangicPozlari.Length; i++)
		{
			SilahSatinAlBaslangicPozlari[i] = SilahSatinAl[i].rectTransform.position;
		}
		for(int i =0; i< PerkSatinAlBaslangicPozlari.Length; i++)
		{
			PerkSatinAlBaslangicPozlari[i] = PerkSatinAl[i].rectTransform.position;
		}
		for(int i =0; i< AmmunationSatinAlBaslangicPozlari.Length; i++)
		{
			AmmunationSatinAlBaslangicPozlari[i] = AmmunationSatinAl[i].rectTransform.position;
		}
		KarakterKostumSec(SECIL_KOSTUM);
		SilahMenuYazilariYenile();
		KarakterMenuYenile();
		PerkYazilariYenile();
		AmmunationYazilariYenile();
	}

	void KarakterMenuYenile()
	{
		// Costume -1 counts as owned without any flag. An owned costume shows a green EQUIPED
		// label, hides its price and lock, and sits Screen.height/35 higher, for example about 31
		// pixels on a 1080-pixel screen.
		if(PlayerPrefs.GetInt(PREF_OYUNCU_KIYAFET_ACIK_MI + SECIL_KOSTUM.ToString(),0) == 1 || SECIL_KOSTUM == -1)
		{
			KiyafetSatinAl.text            = "EQUIPED";
			KiyafetSatinAl.color           = new Color32(74,182,88,255);
			KiyafetSatinAl.rectTransform.position = new Vector3(0,Screen.height/35f,0)+ KiyafetSatinAlBaslangicPoz;

			KiyafetFiyat.text              = string.Empty;
			KiyafetKilit.SetActive(false);
		}
		else
		{
			KiyafetSatinAl.text            = "BUY";
			// In this branch the costume number is not -1, so it indexes the price array.
			KiyafetFiyat.text              = OyuncuKiyafetleriFiyatDeger[SECIL_KOSTUM].ToString();
			KiyafetSatinAl.color           = SatinAlColor;
			KiyafetSatinAl.rectTransform.position = KiyafetSatinAlBaslangicPoz;
			KiyafetKilit.SetActive(true);
		}
	}

	void SilahMenuYazilariYenile()
	{
		for(int i=0; i < SilahFiyatlariDeger.Length; i++)
		{
			SilahFiyatlari[i].text   =  SilahFiyatlariDeger[i].ToString();
		}
		for(int i=0;i < PREF_SILAHLAR.Length;i++)
		{
			// A weapon counts as owned when its flag is 1 or its price is 0. Such a weapon hides
			// its price and shows a raised green EQUIP label.
			if(PlayerPrefs.GetInt(PREF_SILAHLAR[i],0) == 1 || SilahFiyatlariDeger[i] == 0)
			{
				SilahFiyatlari[i].text     = string.Empty;
				SilahSatinAl[i].text       = "EQUIP";
				SilahSatinAl[i].color      = new Color32(74,182,88,255);
				SilahSatinAl[i].rectTransform.position = SilahSatinAlBaslangicPozlari[i] + new Vector3(0,Screen.height/35f,0);
			}
		}
	}

	public void AnaMenuyeDon()
	{
		UIMenuDegistirme.instance.ArkaPlanDegistir(true);
		UIMenuDegistirme.instance.Aktiflestir(UIMenuDegistirme.instance.Menu_Ana);
		AltMenuSec(1);
		MenuSesleri.instance.Cal(MenuSesleri.instance.GeriDonButonClick);
		StoreOyuncu.position = StoreOyuncuBaslangic;
	}

	// Update is called once per frame
	void Update () 
	{
		// The preview turns 50 degrees per second around the Y axis in the negative direction,
		// independent of frame rate.
		StoreOyuncu.Rotate(0,Time.deltaTime * -50,0);
	}

	public void OyuncuSolaDondurmeBasildi(bool deger)
	{
		// Setting one direction clears the other, so at most one rotation flag is true.
		OyuncuSagaDondurme  = false;
		OyuncuSolaDondurme  = deger;
	}

	public void OyuncuSagaDondurmeBasildi(bool deger)
	{
		OyuncuSolaDondurme  = false;
		OyuncuSagaDondurme  = deger;
	}


	public void AltMenuSec(int menu)
	{
		// Stopping coroutines first leaves only the new move running, so two PozisyonaGec loops
		// never pull the preview toward different points.
		StopAllCoroutines();
		// Values outside 0 to 3 only stop the current move and change no panel.
		if(menu == 0)
		{
			// The character panel moves the preview 2 units left and 0.4 units up from its start.
			StartCoroutine(PozisyonaGec(StoreOyuncuBaslangic + new Vector3(-2,0.4f,0)));
			Aktiflestir(altMenu_CharacterCustimize);
		}
		else if(menu == 1)
		{
			StartCoroutine(PozisyonaGec(StoreOyuncuBaslangic));
			Aktiflestir(altMenu_Weapons);
		}
		else if(menu == 2)
		{
			StartCoroutine(PozisyonaGec(StoreOyuncuBaslangic));
			Aktiflestir(altMenu_PowerUp);
		}
		else if(menu == 3)
		{
			StartCoroutine(PozisyonaGec(StoreOyuncuBaslangic));
			Aktiflestir(altMenu_Ammunation);
		}

	}

	IEnumerator PozisyonaGec(Vector3 hedef)
	{
		// At speed 5 with frames of about 0.016 s, each resume adds roughly 0.08 to the Lerp
		// factor. After about a dozen resumes the factor passes 1, the preview lands on the target
		// and the loop ends.
		float ilerlemeZamani = Time.deltaTime * 5;
		while(Vector3.Magnitude(StoreOyuncu.position-hedef)>0.05f)
		{
			ilerlemeZamani = ilerlemeZamani + Time.deltaTime* 5;
			StoreOyuncu.position = Vector3.Lerp(StoreOyuncu.position,hedef,ilerlemeZamani);
			yield return new WaitForSeconds(0.03f);
		}
		yield return null;
	}

	void Aktiflestir(GameObject menu)
	{
		altMenu_CharacterCustimize.SetActive(false);
		altMenu_Weapons.SetActive(false);
		altMenu_PowerUp.SetActive(false);
		altMenu_Ammunation.SetActive(false);

		menu.SetActive(true);
	}

	public void KarakterKostumSec(int kostum)
	{
		// Every costume is hidden first, so -1 or any out-of-range index leaves none shown.
		for(int i  = 0; i < OyuncuKiyafetleri.Length ; i++)
		{
			OyuncuKiyafetleri[i].SetActive(false);
		}
		if(kostum >= 0 && kostum < OyuncuKiyafetleri.Length)
		{
			OyuncuKiyafetleri[kostum].SetActive(true);
		}
	}

	public void KatakterKostumDegistir(int i)
	{
		// sol
		if(i == -1)
		{
			// Moving left stops at -1, meaning no costume; moving right stops at the last costume
			// index, for example 19 with 20 costumes.
			if(SECIL_KOSTUM > -1)
			{
				SECIL_KOSTUM--;
				MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
				KarakterKostumSec(SECIL_KOSTUM);
				KarakterMenuYenile();
			}
		}
		else if(i == 1)
		{
			if(SECIL_KOSTUM < OyuncuKiyafetleri.Length - 1)
			{
				SECIL_KOSTUM++;
				MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
				KarakterKostumSec(SECIL_KOSTUM);
				KarakterMenuYenile();
			}
		}
		// The browsed costume is saved as worn only when it is owned or -1. Browsing onto a locked
		// costume changes only the preview.
		if(PlayerPrefs.GetInt(PREF_OYUNCU_KIYAFET_ACIK_MI + SECIL_KOSTUM .ToString(),0) == 1 || SECIL_KOSTUM == -1)
		{
			PlayerPrefs.SetInt(PREF_OYUNCU_KIYAFET,SECIL_KOSTUM);
			PlayerPrefs.SetInt(PREF_OYUNCU_KIYAFET_ACIK_MI + SECIL_KOSTUM.ToString(),1);
			KarakterMenuYenile();
		}
	}

	public void KarakterSatinAlOnClick()
	{
		// Only a real, unowned costume that the gold covers is bought. For example, 150 gold and a
		// price of 100 leave 50; the costume is then marked owned and saved as worn.
		if(SECIL_KOSTUM != -1 && PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0) >= OyuncuKiyafetleriFiyatDeger[SECIL_KOSTUM] && (PlayerPrefs.GetInt(PREF_OYUNCU_KIYAFET_ACIK_MI + SECIL_KOSTUM .ToString(),0) == 0))
		{
			PlayerPrefs.SetInt(PREF_ALTIN_SAYISI, (PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0) - OyuncuKiyafetleriFiyatDeger[SECIL_KOSTUM])); 
			AltinMiktariYenile();
			PlayerPrefs.SetInt(PREF_OYUNCU_KIYAFET,SECIL_KOSTUM);
			PlayerPrefs.SetInt(PREF_OYUNCU_KIYAFET_ACIK_MI + SECIL_KOSTUM.ToString(),1);
			KarakterMenuYenile();
			MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
		}
		else
		{
			MenuSesleri.instance.Cal(MenuSesleri.instance.GeriDonButonClick);
		}
	}

	public void SilahDegistir(int silah)
	{
		// An owned or free weapon is just selected, and a free one is also marked owned here.
		if(PlayerPrefs.GetInt(PREF_SILAHLAR[silah],0) == 1 ||(SilahFiyatlariDeger[silah] == 0) )
		{
			PlayerPrefs.SetInt(PREF_SILAHLAR[silah],1);
			SilahSec(silah);
			OyuncuStoreAnimator.instance.SilahSec(silah);
			MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
		}
		else if(PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0) >= SilahFiyatlariDeger[silah] && (PlayerPrefs.GetInt(PREF_SILAHLAR[silah],0) == 0))
		{
			// Buying deducts the price before the weapon is marked owned and selected.
			PlayerPrefs.SetInt(PREF_ALTIN_SAYISI, (PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0) - SilahFiyatlariDeger[silah])); 
			AltinMiktariYenile();
			PlayerPrefs.SetInt(PREF_SILAHLAR[silah],1);
			SilahSec(silah);
			OyuncuStoreAnimator.instance.SilahSec(silah);
			MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
		}
		else
		{
			MenuSesleri.instance.Cal(MenuSesleri.instance.GeriDonButonClick);
		}
		// Labels refresh after every attempt, including a failed one.
		SilahMenuYazilariYenile();
	}

	void SilahSec(int sec)
	{
		// Out-of-range indexes wrap around the six weapons: -1 becomes 5 and 6 becomes 0.
		if(sec < 0)
		{
			sec = 5;
		}
		if(sec > 5)
		{
			sec = 0;
		}
		PlayerPrefs.SetInt(OyuncuSilahKontrol.PREF_BIRINCIL_SILAH_NO,sec); 
		// SECILI_SILAH is read back from PlayerPrefs, so it equals the value just saved.
		SECILI_SILAH = PlayerPrefs.GetInt(OyuncuSilahKontrol.PREF_BIRINCIL_SILAH_NO, OyuncuSilahKontrol.DEFAULT_BIRINCIL_SILAH);
	}

	void AltinMiktariYenile()
	{
		AltinSayisi.text       = PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0).ToString();
	}

	public void PerkSecButon(int i)
	{
		// A perk is bought when affordable and unowned, which also selects it. An owned perk is
		// only selected. Otherwise the back sound plays and nothing is saved.
		if(PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0) >= PerkFiyatlariDeger[i] && PlayerPrefs.GetInt(PREF_PERK+i.ToString(),0) == 0)
		{
			PlayerPrefs.SetInt(PREF_ALTIN_SAYISI, (PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0) - PerkFiyatlariDeger[i])); 
			AltinMiktariYenile();
			PlayerPrefs.SetInt(PREF_PERK+i.ToString(),1);
			PlayerPrefs.SetInt(PREF_SECILEN_PERK,i);
			MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
		}
		else if(PlayerPrefs.GetInt(PREF_PERK+i.ToString(),0) == 1)
		{
			PlayerPrefs.SetInt(PREF_SECILEN_PERK,i);
			MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
		}
		else
		{
			MenuSesleri.instance.Cal(MenuSesleri.instance.GeriDonButonClick);
		}
		PerkYazilariYenile();
		
	}

	void PerkYazilariYenile()
	{
		for(int i=0; i < PerkFiyatlariDeger.Length; i++)
		{
			PerkFiyatlari[i].text   =  PerkFiyatlariDeger[i].ToString();
		}
		for(int i=0;i < PREF_SILAHLAR.Length;i++)
		{
			if(PlayerPrefs.GetInt(PREF_PERK+i.ToString(),0) == 1)
			{
				PerkFiyatlari[i].text     = string.Empty;
				PerkSatinAl[i].text       = "EQUIP";
				PerkSatinAl[i].color      = new Color32(74,182,88,255);
				PerkSatinAl[i].rectTransform.position = PerkSatinAlBaslangicPozlari[i] + new Vector3(0,Screen.height/35f,0);
			}
			// The chosen perk's label reads EQUIPED, overriding the EQUIP text set just above.
			if(PlayerPrefs.GetInt(PREF_SECILEN_PERK,-1) == i)
			{
				PerkSatinAl[i].text     = "EQUIPED";
			}
		}
		for(int i=0; i< SecilenPerkResmi.Length;i++)
		{
			SecilenPerkResmi[i].SetActive(false);
		}
		// -1 means no perk has been chosen, so every perk image stays hidden.
		if(PlayerPrefs.GetInt(PREF_SECILEN_PERK,-1) >= 0)
		{
			SecilenPerkResmi[PlayerPrefs.GetInt(PREF_SECILEN_PERK,-1)].SetActive(true);
		}
	}

	public void AmmunationSecButon(int i)
	{
		// Applies the same buy, select or reject rules as PerkSecButon, using the ammunition keys.
		if(PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0) >= AmmunationFiyatlariDeger[i] && PlayerPrefs.GetInt(PREF_AMMUNATION+i.ToString(),0) == 0)
		{
			PlayerPrefs.SetInt(PREF_ALTIN_SAYISI, (PlayerPrefs.GetInt(PREF_ALTIN_SAYISI, 0) - AmmunationFiyatlariDeger[i])); 
			AltinMiktariYenile();
			PlayerPrefs.SetInt(PREF_AMMUNATION+i.ToString(),1);
			PlayerPrefs.SetInt(PREF_SECILEN_AMMUNATION,i);
			MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
		}
		else if(PlayerPrefs.GetInt(PREF_AMMUNATION+i.ToString(),0) == 1 )
		{
			PlayerPrefs.SetInt(PREF_SECILEN_AMMUNATION,i);
			MenuSesleri.instance.Cal(MenuSesleri.instance.ButonClick);
		}
		else
		{
			MenuSesleri.instance.Cal(MenuSesleri.instance.GeriDonButonClick);
		}
		AmmunationYazilariYenile();
		
	}

	void AmmunationYazilariYenile()
	{
		for(int i=0; i < AmmunationFiyatlariDeger.Length; i++)
		{
			AmmunationFiyatlari[i].text   =  AmmunationFiyatlariDeger[i].ToString();
		}
		for(int i=0;i < AmmunationFiyatlari.Length;i++)
		{
			if(PlayerPrefs.GetInt(PREF_AMMUNATION+i.ToString(),0) == 1)
			{
				AmmunationFiyatlari[i].text     = string.Empty;
				AmmunationSatinAl[i].text       = "EQUIP";
				AmmunationSatinAl[i].color      = new Color32(74,182,88,255);
				AmmunationSatinAl[i].rectTransform.position = AmmunationSatinAlBaslangicPozlari[i] + new Vector3(0,Screen.height/35f,0);
			}
			// The chosen ammunition's label reads EQUIPED instead of EQUIP.
			if(PlayerPrefs.GetInt(PREF_SECILEN_AMMUNATION,-1) == i)
			{
				AmmunationSatinAl[i].text     = "EQUIPED";
			}
		}
		for(int i=0; i< SecilenAmmunationResmi.Length;i++)
		{
			SecilenAmmunationResmi[i].SetActive(false);
		}
		// Only the chosen ammunition's image is shown; with -1, none is.
		if(PlayerPrefs.GetInt(PREF_SECILEN_AMMUNATION,-1) >= 0)
		{
			SecilenAmmunationResmi[PlayerPrefs.GetInt(PREF_SECILEN_AMMUNATION,-1)].SetActive(true);
		}
	}



}
