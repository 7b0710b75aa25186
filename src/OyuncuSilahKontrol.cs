/*
 * Controls the player's ten weapon slots: selection, raycast firing with a visual bullet, magazine
 * reloads, and thrown or placed explosives. In multiplayer the acting client sends PunRPCs to all
 * clients, itself included; single player calls the same P methods directly. Firing runs from
 * AtesEt through MermiOlustur to MermiCikar. SarjorKontrol then decrements the magazine on the
 * firing client and starts the SarjorDoldur coroutine when it reaches zero. SARJOR_DOLDURULUYOR
 * and EL_BOMBASI_ATILIYOR block firing while a reload or a throw coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class OyuncuSilahKontrol : MonoBehaviour {

	#region DEGISKENLER

	/// <summary>
	/// Set while the SarjorDoldur coroutine runs. It blocks AtesEt and a second reload.
	/// </summary>
	[HideInInspector]
	public bool SARJOR_DOLDURULUYOR;
	/// <summary>
	/// Set by the grenade and rocket throws until their coroutines finish. It blocks firing and
	/// further explosives.
	/// </summary>
	[HideInInspector]
	public bool EL_BOMBASI_ATILIYOR;

	////////////////////////DEGISKENLER
	public GameObject ElBombasiAtmaYonu;

	/// <summary>
	/// Currently held slot, used to index every per-weapon array below. AtesEt refuses slots 6 and
	/// 7, which the grenade and rocket coroutines use.
	/// </summary>
	[HideInInspector]
	public int SILAH_NO;
	/// <summary>
	/// Slot that SilahSec returns to after a grenade or rocket throw.
	/// </summary>
	[HideInInspector]
	public int BIRINCIL_SILAH_NO;
	

	////////////////////////////////////////////////////SILAH DEGISKENLERI
	public static string PREF_BIRINCIL_SILAH_NO="PREF_BIRINCIL_SILAH_NO";
	public static string PREF_EL_BOMBASI="PREF_EL_BOMBASI";
	/// <summary>
	/// Slot 4 is used when PlayerPrefs holds no stored primary weapon.
	/// </summary>
	public static int DEFAULT_BIRINCIL_SILAH = 4;

	/// <summary>
	/// The per-weapon arrays are indexed by slot number. SilahNoGecerli checks a slot against the
	/// lengths of the arrays it lists.
	/// </summary>
	public GameObject[] Silahlar = new GameObject[10];
	public GameObject Mayin;

	//MERMI CIKARMA NOKTALARI
	public Transform[] MermiDogusNoktalari = new Transform[10];

	//MERMI HEDEF ALMA NOKTALARI
	public Transform[] MermiHedefNoktalari = new Transform[10];

	public Transform OyuncununOnu;

	//SILAHLARIN ATIS EFEKTI
	public GameObject[] MermiAtesEfektleri = new GameObject[10];

	//MERMI SAYISI
	public int[] SilahSarjorKapasitesi = new int[10];
	/// <summary>
	/// Reload time in seconds. SarjorDoldur waits this long after a fixed 0.25 second delay.
	/// </summary>
	public float[] SilahSarjorDoldurmaSuresi = new float[10];
	/// <summary>
	/// Raycast distance for both damage and auto attack. The range perk multiplies each entry by
	/// 1.2.
	/// </summary>
	public float[] SilahMenzil = new float[10];

	/// <summary>
	/// The speed perk multiplies each entry by 1.25.
	/// </summary>
	public float[] SilahaGoreYurumeHizi = new float[10];

	//SARJOR || CLIENTDA OYUN ICINDE DEGISTIRILEBILIR

	[HideInInspector]
	public int[] Sarjor = new int[10];

	//AtesEtmeSiklik

	[HideInInspector]
	public float AktifAtisSaniyesi;

	/// <summary>
	/// Rounds per minute, turned into seconds between shots as 60 / rate, so 600 gives 0.1. A zero
	/// rate gives an infinite interval, and that weapon never passes AtesEt's timing check.
	/// </summary>
	public float[] AktifDakikaBasiAtes = new float[10];
	/// <summary>
	/// Level time of the last shot. Reset to 0 in Baslangic, so the first shot after enabling is
	/// not delayed.
	/// </summary>
	private float sonAtisSuresi = 0;
	
	//MERMI
	public GameObject[] SilahMermi = new GameObject[10];

	/// <summary>
	/// Shared by every raycast in this class, so each use reads it right after its own cast.
	/// </summary>
	private RaycastHit hit;
	/// <summary>
	/// Built in Awake from the Zombi and Nesneler layers. Objects on Nesneler can therefore stop a
	/// ray before it reaches a zombie behind them.
	/// </summary>
	private LayerMask mask;
	
	/// <summary>
	/// One shared count for grenades, mines, C4 and rockets; each use takes one.
	/// </summary>
	public int ElBombasiSayisi;
	public GameObject C4;
	public GameObject C4AtmaEfekti;
	public GameObject RPGRoket;
	
	////////////////////////DEGISKENLER

	
	//KOMPONENT
	private OyuncuAnimatorKontrol anim;

	//KOMPONENT
	private OyuncuSesKontrol ses;
	private OyuncuHareketKontrolor hareket;
	private OyuncuOzellik ozellik;

	private UIOyunIci ui;

	private Transform myTransform;
	private PhotonView photonView;
	#endregion
	
	#region SINIF METHODLARI
	////////////////////////SINIF METHODLARI
	
	void Awake()
	{
		// Shifts each layer index into a single bit so the two layers can be OR-ed into one mask.
		LayerMask zombiLayerMask = 1 << LayerMask.NameToLayer("Zombi");
		LayerMask nesnelerLayerMask = 1 << LayerMask.NameToLayer("Nesneler");
		
		// Requires an object named GENEL_SCRIPTLER with UIOyunIci in the scene.
		ui = GameObject.Find("GENEL_SCRIPTLER").GetComponent<UIOyunIci>();
		
		mask.value = zombiLayerMask.value | nesnelerLayerMask.value;

		anim = GetComponent<OyuncuAnimatorKontrol>();
		
		ses = GetComponent<OyuncuSesKontrol>();
		
		hareket = GetComponent<OyuncuHareketKontrolor>();

		ozellik = GetComponent<OyuncuOzellik>();
		
		photonView = GetComponent<PhotonView>();

		myTransform = transform;
	}	


	void OnEnable()
	{
		// Runs on every enable, so a reactivated player again gets full magazines and its primary
		// weapon.
		Baslangic();
	}

	/// <summary>
	/// Sets the initial loadout: primary slot and explosive count. It then fills each magazine,
	/// shows only the chosen weapon and refreshes the explosive count in the HUD.
	/// </summary>
	[PunRPC]
	private void SilahSecP(int silah,int elbombasi)
	{
		// A slot out of range, whether from prefs or the network, is ignored and the previous
		// loadout stays.
		if(!SilahNoGecerli(silah))
			return;

		BIRINCIL_SILAH_NO = silah;
		SILAH_NO = BIRINCIL_SILAH_NO;

		ElBombasiSayisi = elbombasi;

		//SARJOR BOL		
		for(int i = 0; i < MermiAtesEfektleri.Length; i++)
		{
			Sarjor[i] = SilahSarjorKapasitesi[i]; 
			
			Silahlar[i].SetActive(false);
		}

		Silahlar[SILAH_NO].SetActive(true);

		// Selected once the magazines are full, so selecting it starts no reload.
		SilahSec(SILAH_NO);
		ElbombasiTextYenile();
	}
	
	void Baslangic()
	{
		EL_BOMBASI_ATILIYOR = false;
		SARJOR_DOLDURULUYOR = false;

		if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
		{
			BIRINCIL_SILAH_NO = PlayerPrefs.GetInt(PREF_BIRINCIL_SILAH_NO,DEFAULT_BIRINCIL_SILAH);
			// The stored count plus 100, so a player with nothing stored starts with 100.
			ElBombasiSayisi = PlayerPrefs.GetInt(PREF_EL_BOMBASI,0) + 100;

			SilahSecP(BIRINCIL_SILAH_NO,ElBombasiSayisi);
		}else
		{
			if(photonView.isMine)
			{
				BIRINCIL_SILAH_NO = PlayerPrefs.GetInt(PREF_BIRINCIL_SILAH_NO,DEFAULT_BIRINCIL_SILAH);
				ElBombasiSayisi = PlayerPrefs.GetInt(PREF_EL_BOMBASI,0) + 100;

				// Only the owner reads its prefs and broadcasts. Remote copies set their loadout
				// when this RPC arrives.
				photonView.RPC("SilahSecP",PhotonTargets.All,BIRINCIL_SILAH_NO,ElBombasiSayisi);
			}
		}

		sonAtisSuresi = 0;
		AktifAtisSaniyesi = 60f/(AktifDakikaBasiAtes[SILAH_NO]);
		// Hides the throw direction marker that grenade and rocket throws show.
		ElBombasiAtmaYonu.SetActive(false);

		SarjorTextYenile();
	}

	void SarjorTextYenile()
	{
		// The HUD is shared: only this client's own player writes to it.
		if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER && !photonView.isMine)
			return;
		ui.ToplamMermiSarjorSilahYenile(SilahSarjorKapasitesi[SILAH_NO],Sarjor[SILAH_NO],SILAH_NO);
	}

	/// <summary>
	/// True only when the slot indexes every listed array. Each RPC that takes a slot checks it
	/// first, because the number may come from the network.
	/// </summary>
	private bool SilahNoGecerli(int no)
	{
		return no >= 0 && no < Silahlar.Length && no < Sarjor.Length && no < SilahSarjorKapasitesi.Length
			&& no < AktifDakikaBasiAtes.Length && no < SilahMermi.Length && no < SilahMenzil.Length
			&& no < MermiDogusNoktalari.Length && no < MermiHedefNoktalari.Length && no < MermiAtesEfektleri.Length;
	}

	void ElbombasiTextYenile()
	{
		if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER && !photonView.isMine)
			return;
		ui.ElBombasiTextYenile(ElBombasiSayisi);
	}

	#region SILAH

	//MERMI OLUSTUR VE ATES EDILDIGINI GOSTERIR
	//PhotonTargets.All ise hem kendisine hem diger clientlara gonderir
	public void AtesEt()
	{
		// Fires only when the interval has passed, no reload or throw is running, and the slot is
		// neither 6 nor 7. Example: with an interval of 0.1 and the last shot at 5.0, the next
		// shot comes once level time passes 5.1.
		if(Time.timeSinceLevelLoad-AktifAtisSaniyesi > sonAtisSuresi && SARJOR_DOLDURULUYOR == false && EL_BOMBASI_ATILIYOR == false && SILAH_NO != 6 && SILAH_NO != 7)
		{
			sonAtisSuresi = Time.timeSinceLevelLoad;
			if(ozellik.AUTO_SALDIR == true)
			{
				// Auto attack sweeps five flat rays, at -10, -5, 0, 5 and 10 degrees around the
				// facing direction. It fires only when a ray hits a collider whose tag contains
				// Zombi within range.
				Vector3 dizi = OyuncununOnu.position-myTransform.position;
				dizi = dizi.normalized;
				dizi.y = 0;
				
				for(int i = -2; i < 3;i++)
				{
					Vector3 gidisVektoru =  Quaternion.Euler(0f, 5*i, 0f) * dizi;
					if(Physics.Raycast(MermiDogusNoktalari[SILAH_NO].position, gidisVektoru, out hit, SilahMenzil[SILAH_NO], mask))
					{
						if(hit.collider.tag.Contains("Zombi"))
						{
							// Left false after a ray that hits a non-zombie. If no ray hits at
							// all, it keeps its earlier value.
							ui.ATES_EDILIYOR_BUTON = true;
							if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
								MermiOlustur(SILAH_NO,hareket.HareketEdiliyormu());
							else
								photonView.RPC("MermiOlustur",PhotonTargets.All,SILAH_NO,hareket.HareketEdiliyormu());
							
							// Magazine and HUD change only on this client, after the shot request.
							// Remote copies never decrement Sarjor here.
							SarjorKontrol();
							SarjorTextYenile();
							// One shot per call, even when several rays find zombies.
							break;
						}else
						{
							ui.ATES_EDILIYOR_BUTON = false;
						}
					}
				}
			}else
			{
				if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
					MermiOlustur(SILAH_NO,hareket.HareketEdiliyormu());
				else
					photonView.RPC("MermiOlustur",PhotonTargets.All,SILAH_NO,hareket.HareketEdiliyormu());
				
				SarjorKontrol();
				SarjorTextYenile();
			}
		}
	}
	#endregion SILAH

	#region AMMUNATION

	public void AmmunationKullan()
	{
		// -1 when nothing is selected: no branch matches and nothing is used.
		int silah = PlayerPrefs.GetInt(UIStore.PREF_SECILEN_AMMUNATION,-1);
		if(silah == 0)
		{
			// The numbers are cooldown seconds passed to the HUD. The cooldown starts before the
			// throw method runs its own count and busy checks.
			DolmaYuklemeBaslat(5f);
			ElBombasiAt();
		}else if(silah == 1)
		{
			DolmaYuklemeBaslat(10f);
			MayinAt();
		}else if(silah == 2)
		{
			DolmaYuklemeBaslat(12.5f);
			C4At();
		}else if(silah == 3)
		{
			DolmaYuklemeBaslat(7.50f);
			RPGAt();
		}
	}

	private void DolmaYuklemeBaslat(float sure)
	{
		ui.AmmunationDolmaBaslat(sure);
	}
	
	/// <summary>
	/// Shows the aim marker and blocks firing until the coroutine ends. The count drops only on the
	/// calling client.
	/// </summary>
	public void ElBombasiAt()
	{
		if(EL_BOMBASI_ATILIYOR == false && ElBombasiSayisi > 0)
		{
			ElBombasiAtmaYonu.SetActive(true);
			EL_BOMBASI_ATILIYOR = true;
			if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
				ElBombasiAtP();
			else
				photonView.RPC("ElBombasiAtP",PhotonTargets.All);

			ElBombasiSayisi-- ;
			ElbombasiTextYenile();
		}
	}
	
	[PunRPC]
	private void ElBombasiAtP()
	{
		StartCoroutine(IEElBombasiAt());
	}
	
	/// <summary>
	/// Runs on every client. It hides the held weapon and plays the throw animation, waits 2
	/// seconds, then spawns the grenade at slot 6's spawn point.
	/// </summary>
	IEnumerator IEElBombasiAt()
	{
		Silahlar[SILAH_NO].SetActive(false);
		anim.ElBombasiAtAnimasyon();
		yield return new WaitForSeconds(2.0f);
		GameObject elBombasi = Instantiate(SilahMermi[6], MermiDogusNoktalari[6].position, MermiDogusNoktalari[6].rotation * Quaternion.AngleAxis(90, Vector3.up)) as GameObject;
		
		// Aims at the front marker at the spawn point's height, flattens the direction and turns
		// it 25 degrees, then pushes with force 75.
		Vector3 OyuncununOnuPoz = new Vector3(OyuncununOnu.position.x,MermiDogusNoktalari[6].position.y,OyuncununOnu.position.z);
		Vector3 gidisVektoru = (OyuncununOnuPoz-MermiDogusNoktalari[6].position).normalized;
		gidisVektoru.y = 0; 		
		gidisVektoru =  Quaternion.Euler(0f, 25f, 0f) * gidisVektoru;
		
		elBombasi.GetComponent<Rigidbody>().AddForce(gidisVektoru*75);
		yield return new WaitForSeconds(1.0f);
		// The whole throw takes 3 seconds. After that the primary weapon is selected again through
		// SilahSec.
		EL_BOMBASI_ATILIYOR = false;
		SilahSec(BIRINCIL_SILAH_NO);
		ElBombasiAtmaYonu.SetActive(false);
		yield return null;
	}

	/// <summary>
	/// Mines and C4 are placed 0.1 units above the player's position. They set no throw flag, so
	/// firing is not blocked.
	/// </summary>
	public void MayinAt()
	{
		if(EL_BOMBASI_ATILIYOR == false && ElBombasiSayisi > 0)
		{
			if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
				MayinAtP();
			else
				photonView.RPC("MayinAtP",PhotonTargets.All);

			ElBombasiSayisi-- ;
			ElbombasiTextYenile();
		}
	}
	
	[PunRPC]
	private void MayinAtP()
	{
		Instantiate(Mayin, myTransform.position + new Vector3(0,0.1f,0), Quaternion.identity);
	}

	public void C4At()
	{
		if(EL_BOMBASI_ATILIYOR == false && ElBombasiSayisi > 0)
		{
			if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
				C4AtP();
			else
				photonView.RPC("C4AtP",PhotonTargets.All);
			
			ElBombasiSayisi-- ;
			ElbombasiTextYenile();
		}
	}
	
	[PunRPC]
	private void C4AtP()
	{
		Instantiate(C4, myTransform.position + new Vector3(0,0.1f,0), Quaternion.identity);
	}


	/// <summary>
	/// Like the grenade, this shows the aim marker and blocks firing until its coroutine finishes.
	/// </summary>
	public void RPGAt()
	{
		if(EL_BOMBASI_ATILIYOR == false && ElBombasiSayisi > 0)
		{
			ElBombasiAtmaYonu.SetActive(true);
			EL_BOMBASI_ATILIYOR = true;
			if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
				RPGAtP();
			else
				photonView.RPC("RPGAtP",PhotonTargets.All);
			
			ElBombasiSayisi-- ;
			ElbombasiTextYenile();
		}
	}
	
	[PunRPC]
	private void RPGAtP()
	{
		StartCoroutine(IERPGAt());
	}
	
	/// <summary>
	/// Swaps to the rocket weapon in slot 7 and waits 1 second, then plays the shoot animation.
	/// After 0.5 seconds more it launches the rocket 10 degrees off the aim line with force 150.
	/// </summary>
	IEnumerator IERPGAt()
	{
		Silahlar[SILAH_NO].SetActive(false);
		Silahlar[7].SetActive(true);
		anim.RPGAtAnimasyon();
		yield return new WaitForSeconds(1.0f);
		anim.SilahAnimOynat("Shoot");
		yield return new WaitForSeconds(0.5f);
		GameObject elBombasi = Instantiate(RPGRoket, MermiDogusNoktalari[7].position, MermiDogusNoktalari[7].rotation * Quaternion.AngleAxis(90, Vector3.up)) as GameObject;
		
		Vector3 gidisVektoru = (MermiHedefNoktalari[7].position-MermiDogusNoktalari[7].position).normalized;
		gidisVektoru.y = 0; 		
		gidisVektoru =  Quaternion.Euler(0f, 10f, 0f) * gidisVektoru;
		
		elBombasi.GetComponent<Rigidbody>().AddForce(gidisVektoru*150);
		// The launch effect shows for 0.15 seconds, then the primary weapon returns.
		C4AtmaEfekti.SetActive(true);
		yield return new WaitForSeconds(0.15f);
		C4AtmaEfekti.SetActive(false);
		Silahlar[7].SetActive(false);
		EL_BOMBASI_ATILIYOR = false;
		SilahSec(BIRINCIL_SILAH_NO);
		ElBombasiAtmaYonu.SetActive(false);
		yield return null;
	}
	#endregion AMMUNATION



	#region MERMI HIZ

	/// MERMI OLUSTUR ANA
	[PunRPC]
	void MermiOlustur(int SILAH_NO, bool hareket_durumu = false)
	{
		// Each client checks its own copy of Sarjor, so a copy with an empty magazine shows no
		// shot.
		if(!SilahNoGecerli(SILAH_NO))
			return;

		//SARJOR VARSA
		if(Sarjor[SILAH_NO] > 0)
		{			
			AtesEfektiAc();
			anim.SilahAnimOynat("Shoot");
			// Slot 2 uses MermiCikar's multi-bullet path for a spread.
			if(SILAH_NO == 2)
			{
				MermiCikar(SILAH_NO,hareket_durumu,3);
			}else
			{
				MermiCikar(SILAH_NO,hareket_durumu);
			}
			// The muzzle flash stays on for 0.05 seconds.
			Invoke("AtesEfektiKapat",0.05f);
			SesOynat();	
		}
	}

	private void MermiCikar(int SILAH_NO, bool hareket_durumu = false,int MermiSayisi = 1)
	{
		// A moving shooter gets a random yaw error of up to 5 degrees either way.
		float derece = 0;

		if(hareket_durumu == true)
			derece = Random.Range(-5f,5f);
		
		//SHOTGUN DEGILSE TEK MERMI ATIYORUZ
		if(MermiSayisi == 1)
		{
			GameObject mermi = Instantiate(SilahMermi[SILAH_NO], MermiDogusNoktalari[SILAH_NO].position, MermiDogusNoktalari[SILAH_NO].rotation * Quaternion.AngleAxis(90, Vector3.up)) as GameObject;
			Vector3 gidisVektoru = (MermiHedefNoktalari[SILAH_NO].position-MermiDogusNoktalari[SILAH_NO].position).normalized;
			gidisVektoru.y = 0; 		
			gidisVektoru =  Quaternion.Euler(0f, derece, 0f) * gidisVektoru;  
			
			// Aim assist: of five rays from -10 to 10 degrees, the first one that hits a zombie
			// replaces the direction. Otherwise the jittered direction is kept.
			for(int i = -2; i < 3;i++)
			{
			
				Vector3 gidisVektoruArti =  Quaternion.Euler(0f, 5*i, 0f) * gidisVektoru;
				if(Physics.Raycast(MermiDogusNoktalari[SILAH_NO].position, gidisVektoruArti, out hit, SilahMenzil[SILAH_NO], mask))
				{
						if(hit.collider.tag.Contains("Zombi"))
						{
							gidisVektoru = gidisVektoruArti;
							break;
					}
				}
			}
			
			// The bullet is only visual. Damage comes from the separate raycast below.
			StartCoroutine(HizVer(mermi,gidisVektoru));
			
			if(Physics.Raycast(MermiDogusNoktalari[SILAH_NO].position, gidisVektoru, out hit, SilahMenzil[SILAH_NO], mask))
			{
				GameObject zombi = hit.collider.gameObject;
				if(zombi.tag.Contains("Zombi"))
				{
					// Damage is applied on every client that runs this RPC, tagged with the
					// shooter's displayed name from OyuncuOzellik.
					zombi.GetComponent<ZombiCanAI>().HasarAl(SILAH_NO,ozellik.Text_Isim.text);
				}
			}
		}
		else //MERMI SAYISI 1 DEGILSE YANI SHOTGUN
		{
			// Five pellets in 5 degree steps, each with its own bullet and raycast. With a jitter
			// of 2, the angles are -8, -3, 2, 7 and 12.
			for(int i = -2; i < 3;i++)
			{
				
				GameObject mermi = Instantiate(SilahMermi[SILAH_NO], MermiDogusNoktalari[SILAH_NO].position, MermiDogusNoktalari[SILAH_NO].rotation * Quaternion.AngleAxis(90, Vector3.up)) as GameObject;
				Vector3 gidisVektoru = (MermiHedefNoktalari[SILAH_NO].position-MermiDogusNoktalari[SILAH_NO].position).normalized;
				gidisVektoru.y = 0; 		
				gidisVektoru =  Quaternion.Euler(0f, (derece)+(5*i), 0f) * gidisVektoru;  
				
				StartCoroutine(HizVer(mermi,gidisVektoru));
				
				if(Physics.Raycast(MermiDogusNoktalari[SILAH_NO].position, gidisVektoru, out hit, SilahMenzil[SILAH_NO], mask))
				{
					GameObject zombi = hit.collider.gameObject;
					if(zombi.tag.Contains("Zombi"))
					{
						zombi.GetComponent<ZombiCanAI>().HasarAl(SILAH_NO,ozellik.Text_Isim.text);
					}
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// After 0.1 seconds the bullet is pushed with force 4000, and it is destroyed 0.2 seconds
	/// later. The null checks skip a bullet that was already destroyed.
	/// </summary>
	IEnumerator HizVer(GameObject mermi,Vector3 gidisVektoru)
	{
		yield return new WaitForSeconds(0.1f);
		if(mermi != null)
			mermi.GetComponent<Rigidbody>().AddForce(gidisVektoru*4000);

		yield return new WaitForSeconds(0.2f);
		if(mermi != null)
			Destroy(mermi);
		yield return null;
	}
	#endregion
	
	#region SARJOR

	/// <summary>
	/// Called with false on weapon selection, so switching to a slot whose magazine is empty starts
	/// a reload.
	/// </summary>
	void SarjorKontrol(bool atesEdildi = true)
	{
		if(atesEdildi == true)
			Sarjor[SILAH_NO] --;

		if(Sarjor[SILAH_NO] == 0)
		{
			SarjorDoldurP();
		}
	}
	
	/// <summary>
	/// The flag makes repeated calls during a reload do nothing.
	/// </summary>
	public void SarjorDoldurP()
	{
		if(SARJOR_DOLDURULUYOR == false)
		{
			SARJOR_DOLDURULUYOR = true;
			StartCoroutine(SarjorDoldur());
		}
	}

	IEnumerator SarjorDoldur()
	{
		// SILAH_NO is read again after each wait, so switching weapons during a reload fills the
		// newly held slot.
		yield return new WaitForSeconds(0.25f);
		anim.SilahAnimOynat("Reload");
		DoldurmaSesOynat();
		yield return new WaitForSeconds(SilahSarjorDoldurmaSuresi[SILAH_NO]);
		Sarjor[SILAH_NO] = SilahSarjorKapasitesi[SILAH_NO];
		SarjorTextYenile();
		SARJOR_DOLDURULUYOR = false;
		yield return null;
	}


	#endregion sarjor
	
	#region EFEKTLER

	void AtesEfektiAc()
	{
		MermiAtesEfektleri[SILAH_NO].SetActive(true);
	}
	
	void AtesEfektiKapat()
	{
		MermiAtesEfektleri[SILAH_NO].SetActive(false);
	}

	
	/// <summary>
	/// Slot 2 plays the reload clip three times, at 0, 0.75 and 1.5 seconds. Every other slot plays
	/// one clip.
	/// </summary>
	void DoldurmaSesOynat()
	{
		switch (SILAH_NO) 
		{
			case 2:
				ses.SesOynat(ses.Shotgun_Reload);
				Invoke("PompaliSesiOynat",0.75f);
				Invoke("PompaliSesiOynat",1.50f);
				break;
			default:
				ses.SesOynat(ses.AK47_M4A1_Reload);
				break;
		}
	}
	
	void PompaliSesiOynat()
	{
		ses.SesOynat(ses.Shotgun_Reload);
	}
	
	void SesOynat()
	{
		// Slots outside 0 to 5 play no firing sound.
		switch(SILAH_NO)
		{
			case 0:
				ses.SesOynat(ses.M4A1_Ates);
				break;
			case 1:
				ses.SesOynat(ses.AK47_Ates);
				break;
			case 2:
				ses.SesOynat(ses.Shotgun_Ates);
				break;
			case 3:
				ses.SesOynat(ses.Submachine_Ates);
				break;
			case 4:
				ses.SesOynat(ses.Pistol_Ates);
				break;
			case 5:
				ses.SesOynat(ses.Minigun_Ates);
				break;
		}
	}
	#endregion efektler 
	#region SILAH DEGISTIR

	/// <summary>
	/// Broadcast so every copy shows the same weapon. The HUD refresh afterwards reads this
	/// client's magazine.
	/// </summary>
	public void SilahSec(int silah)
	{
		if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
			SilahSecP(silah);
		else
			photonView.RPC("SilahSecP",PhotonTargets.All,silah);

		SarjorTextYenile();
	}

	[PunRPC]
	private void SilahSecP(int silah)
	{
		if(!SilahNoGecerli(silah))
			return;

		// Hides the previous weapon before showing the new one.
		Silahlar[SILAH_NO].SetActive(false);

		SILAH_NO = silah;
		Silahlar[SILAH_NO].SetActive(true);
		if(anim != null)
			anim.SilahSec(silah);
		// Starts a reload if the new slot's magazine is already empty.
		SarjorKontrol(false);
		AktifAtisSaniyesi = 60f/(AktifDakikaBasiAtes[SILAH_NO]);

		// The swap button shows the pistol (slot 4) while another weapon is held and the primary
		// while the pistol is held; only for this client's own player.
		if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER && !photonView.isMine)
			return;
		if(silah != 4)
			ui.SilahSecButon(4);
		else
			ui.SilahSecButon(BIRINCIL_SILAH_NO);
	}

	#endregion SILAH
	////////////////////////SINIF METHODLARI
	#endregion
	
}
