/*
 * Drives the player's Animator bools, ints and floats for movement, weapon actions and stance
 * angle. Each public movement or weapon entry point skips calls that would change nothing. In
 * multiplayer it sends a Photon RPC to all clients, and in singleplayer it calls the same handler
 * directly. The Oynayan* fields mirror what is playing, with "-1" meaning nothing, and are reset
 * on Awake and again on every OnEnable. Shoot and Reload are switched back off by Invoke timers,
 * not by the caller.
 */
using UnityEngine;

public class OyuncuAnimatorKontrol : MonoBehaviour {

	public int OynayanIdleAnimNo;

	/// <summary>
	/// Name of the weapon animation last started, or "-1" once the Invoke timer or SilahAnimDur has
	/// cleared it.
	/// </summary>
	public string OynayaSilahAnim;
	public string OynayanHareketAnim;
	/// <summary>
	/// Last value written to the animator's YatayDurusAcisi float. In multiplayer DurusAcisiAyarla
	/// compares against it so an unchanged angle is not resent.
	/// </summary>
	public float OynayanYatayDurusAcisi;

	/// <summary>
	/// The Animator sits on this separate object, and most methods return early when it has none.
	/// </summary>
	public GameObject AnimatorObjesi;
	private Animator anim;
	UIOyunIci ui;

	PhotonView photonView;
	OyuncuSilahKontrol silah;

	void Awake(){
		anim = AnimatorObjesi.GetComponent<Animator> ();
		ui = GameObject.Find ("GENEL_SCRIPTLER").GetComponent<UIOyunIci> ();
		silah = GetComponent<OyuncuSilahKontrol> ();
		photonView = GetComponent<PhotonView> ();

		Baslangic ();
	}

	void OnEnable(){
		Baslangic ();
	}

	void Baslangic(){
		OynayanIdleAnimNo = 0;
		OynayaSilahAnim = "-1";
		OynayanHareketAnim = "-1";
		OynayanYatayDurusAcisi = 0.6f;
	}

	public void HareketAnimOynat(string isim){

		if (anim != null) {
			
			// Movement calls arrive every frame from OyuncuHareketKontrolor, so an already-true
			// bool is skipped and no RPC is sent for it.
			if (anim.GetBool (isim) == false) {
				
				OynayanHareketAnim = isim;

				if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
					// PhotonTargets.All runs the handler on every client including this one, so
					// the local animator changes through the RPC too.
					photonView.RPC ("HareketAnimasyon", PhotonTargets.All, isim);
				} else {
					HareketAnimasyon (isim);
				}
			}
		}
	}

	[PunRPC]
	void HareketAnimasyon(string isim){
		if (anim == null) {
			return;
		}

			// Each case clears the other two movement bools, so at most one of them stays true;
			// any other name changes nothing.
			switch (isim) {
			case "WalkForward":
				anim.SetBool ("WalkBackward", false);
				anim.SetBool ("RunForwad", false);

				anim.SetBool ("WalkForward", true);
				break;
			case "WalkBackward":
				anim.SetBool ("RunForwad", false);
				anim.SetBool ("WalkForward", false);

				anim.SetBool ("WalkBackward", true);
				break;
			case "RunForwad":
				anim.SetBool ("WalkForward", false);
				anim.SetBool ("WalkBackward", false);

				anim.SetBool ("RunForwad", true);
				break;
			default:
				break;
			}
	}

	public void SilahSec(int silah){
		// Sets the Weapon integer on this client only, with no RPC.
		anim.SetInteger ("Weapon", silah);
	}

	public void HareketAnimDur(){
		if (anim != null) {
			// Only sends the stop when some movement bool is on, which avoids an RPC on every idle
			// frame.
			if (anim.GetBool ("RunForwad") || anim.GetBool ("WalkForward") || anim.GetBool ("WalkBackward")) {
				if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
					photonView.RPC ("HareketAnimDurP", PhotonTargets.All);
				} else {
					HareketAnimDurP ();
				}
			}
		}
	}

	[PunRPC]
	void HareketAnimDurP(){
		if(anim != null){
			if(anim.GetBool("RunForwad") || anim.GetBool("WalkForward") || anim.GetBool("WalkBackward")){
				anim.SetBool("RunForwad", false);
				anim.SetBool("WalkForward", false);
				anim.SetBool("WalkBackward", false);

				// Resetting to "-1" stops OyuncuHareketKontrolor from picking a walk or run sound.
				OynayanHareketAnim = "-1";
			}
		}
	}

	public void SilahAnimOynat(string isim){

		if (anim != null) {
			if (anim.GetBool (isim) == false) {

				OynayaSilahAnim = isim;

				if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
					photonView.RPC ("SilahAnimOynatP", PhotonTargets.All, isim);
				} else {
					SilahAnimOynatP (isim);
				}
			}
		}
	}

	[PunRPC]
	public void SilahAnimOynatP(string isim){

		// Recorded even for names the switch ignores.
		OynayaSilahAnim = isim;

		switch (isim) {
			case "Shoot":
			// Clears Shoot and Reload first so a shot cuts a running reload; Shoot is turned off
			// again 0.1s later.
			SilahAnimDur ();
			anim.SetBool (isim, true);
			Invoke ("IAtesEtDurdur", 0.1f);
			break;
		case "Reload":
			anim.SetBool (isim, true);
			// Reload stays true for 0.5s before ReloadDurdur clears it.
			Invoke ("ReloadDurdur", 0.5f);
			break;
		default:
			break;
		}
	}

	public void ElBombasiAtAnimasyon(){
		anim.SetInteger ("Weapon", 6);
	}

	public void RPGAtAnimasyon(){
		anim.SetInteger ("Weapon", 7);
	}

	/// <summary>
	/// Chooses 0.8 when the weapon is not number 4, a walk bool is on and fire is held, 0.6
	/// otherwise, and 0.5 for weapon 4 in every case. For example, weapon 2 walking while firing
	/// gives 0.8.
	/// </summary>
	public void DurusAcisiAyarla(){
		if (anim == null) {
			return;
		}

		// Singleplayer writes the angle directly every frame.
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
			if (silah.SILAH_NO != 4) {
				if (anim.GetBool ("WalkForward") || anim.GetBool ("WalkBackward")) {
					if (ui.ATES_EDILIYOR_BUTON) {
						YatayDurusAcisiP (0.8f);
					} else {
						YatayDurusAcisiP (0.6f);
					}
				} else {
					YatayDurusAcisiP (0.6f);
				}
			} else {
				if (anim.GetBool ("WalkForward") || anim.GetBool ("WalkBackward")) {
					if (ui.ATES_EDILIYOR_BUTON) {
						YatayDurusAcisiP (0.5f);
					} else {
						YatayDurusAcisiP (0.5f);
					}
				} else {
					YatayDurusAcisiP (0.5f);
				}
			}
		} else {
			
			float aci = 0.6f;

			if (silah.SILAH_NO != 4) {
				if (anim.GetBool ("WalkForward") || anim.GetBool ("WalkBackward")) {
					if (ui.ATES_EDILIYOR_BUTON) {
						aci = 0.8f;
					} else {
						aci = 0.6f;
					}
				} else {
					aci = 0.6f;
				}
			} else {
				if (anim.GetBool ("WalkForward") || anim.GetBool ("WalkBackward")) {
					if (ui.ATES_EDILIYOR_BUTON) {
						aci = 0.5f;
					} else {
						aci = 0.5f;
					}
				} else {
					aci = 0.5f;
				}
			}

			// Multiplayer sends only on change: staying at 0.6 frame after frame sends nothing,
			// and switching to 0.8 sends once.
			if (OynayanYatayDurusAcisi != aci) {
				photonView.RPC ("YatayDurusAcisiP", PhotonTargets.All, aci);
			}
		}
	}

	[PunRPC]
	void YatayDurusAcisiP(float aci){
		OynayanYatayDurusAcisi = aci;
		anim.SetFloat ("YatayDurusAcisi", aci);
	}

	/// <summary>
	/// Invoked by name from SilahAnimOynatP, so renaming it breaks the timer silently.
	/// </summary>
	void ReloadDurdur(){
		anim.SetBool ("Reload", false);
		OynayaSilahAnim = "-1";
	}

	void SilahAnimDur(){
		if (anim != null) {
			anim.SetBool ("Shoot", false);
			anim.SetBool ("Reload", false);

			OynayaSilahAnim = "-1";
		}
	}

	void IAtesEtDurdur(){
		anim.SetBool ("Shoot", false);
		OynayaSilahAnim = "-1";
	}
}
