/*
 * Drives the store preview model's Animator with movement bools, weapon bools and a Weapon
 * integer. In multiplayer each movement or weapon request goes through a PunRPC so every client
 * sets the same parameters. The Oynayan fields record what is playing, with "-1" meaning none, and
 * are reset in Awake and on each enable. Invoke timers turn the Shoot and Reload bools off again.
 */
using UnityEngine;

public class OyuncuStoreAnimator : MonoBehaviour
{
	public static OyuncuStoreAnimator instance;

	#region DEGISKENLER

	////////////////////////DEGISKENLER
	public int OynayanIdleAnimNo;
	public string OynayaSilahAnim;
	public string OynayanHareketAnim;
	public float OynayanYatayDurusAcisi;
	public GameObject AnimatorObjesi;
	

	
	//KOMPONENT
	private Animator anim;
	
	//KOMPONENT
	private UIOyunIci ui;
	
	private PhotonView photonView;
	
	////////////////////////DEGISKENLER
	
	public GameObject[] Silahlar = new GameObject[10];

	#endregion


	#region SINIF METHODLARI
	////////////////////////SINIF METHODLARI
	void Awake()
	{
		// Holds the component of the last object that ran Awake.
		instance = GetComponent<OyuncuStoreAnimator>();
		
		anim = AnimatorObjesi.GetComponent<Animator>();
		ui = GameObject.Find("GENEL_SCRIPTLER").GetComponent<UIOyunIci>();
		
		photonView = GetComponent<PhotonView>();
		Baslangic();
	}
	
	void OnEnable()
	{
		Baslangic();
	}
	
	void Baslangic()
	{
		OynayanIdleAnimNo = 0;
		OynayaSilahAnim = "-1";
		OynayanHareketAnim = "-1";
		OynayanYatayDurusAcisi = 0.6f;
	}
	
	
	
	
	
	#region HAREKET ANIM
	public void HareketAnimOynat(string isim)
	{
		// Sends nothing when that bool is already true, which saves repeated network calls.
		if(anim != null && anim.GetBool(isim) == false)
		{
			OynayanHareketAnim = isim;
			if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
				photonView.RPC("HareketAnimasyon",PhotonTargets.All,isim);
			else
				HareketAnimasyon(isim);
		}
	}
	
	[PunRPC]
	private void HareketAnimasyon(string isim)
	{
		if(anim == null)
			return;

		// Each case clears the other two movement bools so only one is true. Unknown names change
		// nothing.
		switch(isim)
		{
			case "WalkForward":
				anim.SetBool("WalkBackward", false);
				anim.SetBool("RunForwad", false);
				anim.SetBool("WalkForward", true);
				break;
			case "WalkBackward":
				anim.SetBool("RunForwad", false);
				anim.SetBool("WalkForward", false);
				anim.SetBool("WalkBackward", true);
				break;
			case "RunForwad":
				anim.SetBool("WalkForward", false);
				anim.SetBool("WalkBackward", false);
				anim.SetBool("RunForwad", true);
				break;
			default:
				break;
		}
	}
	
	//Silah Sec
	public void SilahSec(int silah)
	{
		// Requires every array entry to be assigned. The Weapon integer then matches the shown
		// slot.
		for(int i = 0; i < Silahlar.Length; i++)
			Silahlar[i].SetActive(false);
		
		Silahlar[silah].SetActive(true);
		anim.SetInteger("Weapon", silah);
	}

	public void HareketAnimDur()
	{
		if(anim != null)
		{
			// The RPC is sent only while at least one movement bool is set.
			if(anim.GetBool("RunForwad") == true || anim.GetBool("WalkForward") == true || anim.GetBool("WalkBackward") == true)
			{
				if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
					photonView.RPC("HareketAnimDurP",PhotonTargets.All);
				else
					HareketAnimDurP();
			}
		}
	}

	[PunRPC]
	private void HareketAnimDurP()
	{
		if(anim != null)
		{
			if(anim.GetBool("RunForwad") == true || anim.GetBool("WalkForward") == true || anim.GetBool("WalkBackward") == true)
			{
				anim.SetBool("RunForwad", false);
				anim.SetBool("WalkForward", false);
				anim.SetBool("WalkBackward", false);
				OynayanHareketAnim = "-1";
			}
		}
	}
	#endregion
	
	#region SILAH ANIM
	public void SilahAnimOynat(string isim)
	{
		if(anim != null && anim.GetBool(isim) == false)
		{
			OynayaSilahAnim = isim;
			if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
				photonView.RPC("SilahAnimOynatP",PhotonTargets.All,isim);
			else
				SilahAnimOynatP(isim);
		}
	}
	
	[PunRPC]
	public void SilahAnimOynatP(string isim)
	{
		OynayaSilahAnim = isim;
		switch(isim)
		{
			case "Shoot":
				// Clears Shoot and Reload first so a new shot sets the bool again. Shoot is
				// cleared 0.1 seconds later.
				SilahAnimDur();
				anim.SetBool("Shoot",true);
				Invoke("IAtesEtDurdur",0.1f);
				break;
			case "Reload":
				anim.SetBool("Reload",true);
				// Reload stays true for 0.5 seconds.
				Invoke("ReloadDurdur",0.5f);
				break;
			default:
				break;
		}
	}
	
	#endregion SILAH ANIM
	
	#region EL BOMBASI ANIM
	public void ElBombasiAtAnimasyon()
	{
		anim.SetInteger("Weapon",6);
	}
	#endregion EL BOMBASI ANIM

	#region YATAY_DURUS
	
	[PunRPC]
	private void YatayDurusAcisiP(float aci)
	{
		// Remembers the angle as well as setting the Animator float.
		OynayanYatayDurusAcisi = aci;
		anim.SetFloat("YatayDurusAcisi",aci);
	}
	#endregion
	#region METHODLAR

	void ReloadDurdur()
	{
		anim.SetBool("Reload",false);
		OynayaSilahAnim = "-1";
	}

	void SilahAnimDur()
	{
		if(anim != null)
		{
			anim.SetBool("Shoot", false);
			anim.SetBool("Reload",false);
			OynayaSilahAnim = "-1";
		}
	}

	void IAtesEtDurdur()
	{
		anim.SetBool("Shoot",false);
		OynayaSilahAnim = "-1";
	}

	////////////////////////SINIF METHODLARI
	#endregion
	#endregion
}
