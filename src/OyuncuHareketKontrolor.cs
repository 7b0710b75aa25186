/*
 * Moves and turns the player each frame from the on-screen control state held in UIOyunIci, and
 * only while the game state is OYUN. In multiplayer only the owning instance does this. It
 * consumes one-shot button flags, picks walk or double run speed from the weapon's speed table and
 * translates the transform. It then faces the rotation stick and asks OyuncuAnimatorKontrol,
 * OyuncuSilahKontrol and OyuncuSesKontrol to animate, fire and play steps. On Awake it registers
 * in Referanslar.OYUNCULAR, and on enable it makes the camera follow it. Every frame it also pins
 * height and zeroes the rigidbody's motion.
 */
using UnityEngine;
using System.Collections;

public class OyuncuHareketKontrolor : MonoBehaviour {

	/// <summary>
	/// Equals the table speed when walking and exactly twice it when running; later checks compare
	/// against those values to tell running apart.
	/// </summary>
	float AktifHiz;

	Transform myTransform;
	Rigidbody myRigidbody;
	OyuncuOzellik ozellikler;
	float HareketDegiskeni;
	bool HareketEdiliyor;
	OyuncuSilahKontrol silah;
	OyuncuAnimatorKontrol anim;
	OyuncuSesKontrol ses;
	UIOyunIci ui;

	Vector3 hizVektoru;
	/// <summary>
	/// Position captured on enable, used as the height reference in Update.
	/// </summary>
	Vector3 baslangicPoz;

	PhotonView photonView;
	GameObject GENEL_SCRIPTLER;

	void Awake(){
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody> ();
		ozellikler = GetComponent<OyuncuOzellik>();
		anim = GetComponent<OyuncuAnimatorKontrol> ();
		silah = GetComponent<OyuncuSilahKontrol>();
		ses = GetComponent<OyuncuSesKontrol>();
		photonView = GetComponent<PhotonView>();
		GENEL_SCRIPTLER = GameObject.Find ("GENEL_SCRIPTLER");
		ui = GENEL_SCRIPTLER.GetComponent<UIOyunIci> ();

		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
			// The same " Player <owner ID>" text that OyuncuNetwork writes to the name label.
			string playername = " Player " + photonView.owner.ID;
			gameObject.name = playername;
		}

		// Added once per Awake; OyuncuColliderKontrol removes it on death.
		OyuncuyuEkle ();
	}

	void OyuncuyuEkle(){
		Referanslar.OYUNCULAR.Add (myTransform);
	}

	void OnEnable(){

		Baslangic ();
	}

	void Baslangic(){
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
		
			if (photonView.isMine) {
				// Only the local player's own instance becomes the camera target.
				GENEL_SCRIPTLER.GetComponent<OyuncuKameraTakip> ().oyuncuTransform = myTransform;
			}
		} else {
			GENEL_SCRIPTLER.GetComponent<OyuncuKameraTakip> ().oyuncuTransform = myTransform;
		}

		// Speed is looked up by the current weapon number.
		AktifHiz = silah.SilahaGoreYurumeHizi [silah.SILAH_NO];
		baslangicPoz = myTransform.position;
		HareketEdiliyor = false;
	}

	void Update(){
		
		if (OyunDurumKontrol.OYUN_DURUM != OyunDurumKontrol.OyunDurum.OYUN) {
			return;
		}

		switch (OyunDurumKontrol.OYUN_MOD) {
		case OyunDurumKontrol.OyunMod.MULTIPLAYER:
			if (photonView.isMine) {
				TF_Kontrol ();
				anim.DurusAcisiAyarla ();

				// Snaps back to the start height only when more than 1 above it: with a start of
				// 0, y 1.2 drops to 0 while 0.8 is left alone.
				if (myTransform.position.y > baslangicPoz.y + 1) {
					myTransform.position = new Vector3 (myTransform.position.x, baslangicPoz.y, myTransform.position.z);
				}

				// Motion comes only from Translate, so physics velocity and drag are cleared every
				// frame.
				myRigidbody.velocity = Vector3.zero;
				myRigidbody.drag = 0;

				myRigidbody.angularVelocity = Vector3.zero;
				myRigidbody.angularDrag = 0;
			}
			break;
		case OyunDurumKontrol.OyunMod.SINGLEPLAYER:
			TF_Kontrol ();
			anim.DurusAcisiAyarla ();

			if (myTransform.position.y > baslangicPoz.y + 1) {
				myTransform.position = new Vector3 (myTransform.position.x, baslangicPoz.y, myTransform.position.z);
			}

			myRigidbody.velocity = Vector3.zero;
			myRigidbody.drag = 0;

			myRigidbody.angularVelocity = Vector3.zero;
			myRigidbody.angularDrag = 0;
			break;
		default:
			break;
		}
	}

	IEnumerator YukseklikKontrol(){
		while (true) {
			if (myTransform.position.y > baslangicPoz.y) {
				myTransform.position = new Vector3 (myTransform.position.x, baslangicPoz.y, myTransform.position.z);
			}

			yield return new WaitForSeconds (1);
		}
	}

	public bool HareketEdiliyormu(){
		return HareketEdiliyor;
	}

	void TF_Kontrol(){
		// These UI flags act once per press: each is consumed here and reset to false.
		if (ui.SARJOR_DEGISTIR_BUTON) {
			silah.SarjorDoldurP ();
			ui.SARJOR_DEGISTIR_BUTON = false;
		}

		if (ui.SILAH_DEGISTIR_BUTON) {
			SilahDegistir ();
			ui.SILAH_DEGISTIR_BUTON = false;
		}

		if (ui.EL_BOMBASI_BUTON) {
			AmmunationKullan ();
			ui.EL_BOMBASI_BUTON = false;
		}

		if (ui.KOSMA_BASILI) {
			// Running doubles the table speed, for example 3 becomes 6.
			AktifHiz = silah.SilahaGoreYurumeHizi [silah.SILAH_NO] * 2;
		} else {
			AktifHiz = silah.SilahaGoreYurumeHizi [silah.SILAH_NO];
		}

		// With self axes the stick moves in local space. Otherwise walking moves in world space,
		// rotated 60° and reversed, while running always goes straight forward.
		if (ozellikler.POZ_HAREKET_EKSENİ_SELF) {
			myTransform.Translate (ui.POZISYON_BUTON.normalized * Time.deltaTime * AktifHiz, Space.Self);
		} else {

			if (AktifHiz == silah.SilahaGoreYurumeHizi [silah.SILAH_NO]) {
				myTransform.Translate (Quaternion.Euler (0, 60, 0) * ui.POZISYON_BUTON.normalized * Time.deltaTime * AktifHiz * -1f, Space.World);
			} else {
				myTransform.Translate (Time.deltaTime * AktifHiz * Vector3.forward, Space.Self);
			}
		}

		Vector3 aciVektor = ui.ROTASYON_BOTUN;
		// Maps the stick's x,y to x,z and turns it 32° about up. LookAt the point behind that
		// vector makes the player face opposite it.
		Vector3 cevrimVektor =  Quaternion.AngleAxis(32,Vector3.up)  * new Vector3 (aciVektor.x, 0, aciVektor.y);
		myTransform.LookAt (myTransform.position - cevrimVektor);

		if (ozellikler.POZ_HAREKET_EKSENİ_SELF) {
			
			// Self mode counts as forward when z truncates to 1 or x is exactly 1, and backward
			// for -1; anything else stops the movement animation.
			if ((int)ui.POZISYON_BUTON.z == 1 || ui.POZISYON_BUTON.x == 1f) {
				HareketEdiliyor = true;

				if (AktifHiz == silah.SilahaGoreYurumeHizi [silah.SILAH_NO]) {
					anim.HareketAnimOynat ("WalkForward");
				} else {
					anim.HareketAnimOynat ("RunForwad");
				}

			} else if ((int)ui.POZISYON_BUTON.z == -1 || ui.POZISYON_BUTON.x == -1f) {
				HareketEdiliyor = true;
				anim.HareketAnimOynat ("WalkBackward");
			} else {
				HareketEdiliyor = false;
				anim.HareketAnimDur ();
			}
		} else {
			// A nonzero stick normalizes to length 1 and passes, while a zero stick normalizes to
			// zero and stops.
			if (ui.POZISYON_BUTON.normalized.magnitude > 0.98f) {
				HareketEdiliyor = true;

				if (AktifHiz == silah.SilahaGoreYurumeHizi [silah.SILAH_NO]) {
					anim.HareketAnimOynat ("WalkForward");
				} else {
					anim.HareketAnimOynat ("RunForwad");
				}

			} else {
				HareketEdiliyor = false;
				anim.HareketAnimDur ();
			}
		}

		if (ui.ATES_EDILIYOR_BUTON || ozellikler.AUTO_SALDIR) {
			// Firing is blocked while running at double speed.
			if (AktifHiz != silah.SilahaGoreYurumeHizi [silah.SILAH_NO] * 2) {
				silah.AtesEt ();
			}
		}


		// Uses the animation name recorded by OyuncuAnimatorKontrol: "WalkForward" or
		// "WalkBackward" give walk steps, "RunForwad" gives run steps, and "-1" gives none.
		if (anim.OynayanHareketAnim.Contains ("Walk")) {
			HareketSesleriOynat (0);
		} else if (anim.OynayanHareketAnim.Contains ("Run")) {
			HareketSesleriOynat (1);
		}
	}

	void PC_kontrol(){
		if (Input.GetKeyDown (KeyCode.LeftShift)) {
			AktifHiz = silah.SilahaGoreYurumeHizi [silah.SILAH_NO] * 2;
		}

		if (Input.GetKeyUp (KeyCode.LeftShift)) {
			AktifHiz = silah.SilahaGoreYurumeHizi [silah.SILAH_NO];
		}

		if (Input.GetKey (KeyCode.W) || Input.GetKey (KeyCode.S)) {
			HareketEdiliyor = true;

			if (Input.GetKey (KeyCode.W)) {

				if (AktifHiz == silah.SilahaGoreYurumeHizi [silah.SILAH_NO]) {
					anim.HareketAnimOynat ("WalkForward");
				} else {
					anim.HareketAnimOynat ("RunForwad");
				}

				HareketDegiskeni = Time.deltaTime * AktifHiz;
				myTransform.Translate (0,0,HareketDegiskeni, Space.Self);
			}

			if (Input.GetKey (KeyCode.S)) {
				anim.HareketAnimOynat ("WalkBackward");
				HareketDegiskeni = -1.0f * Time.deltaTime * silah.SilahaGoreYurumeHizi [silah.SILAH_NO];
				myTransform.Translate (0,0,HareketDegiskeni, Space.Self);
			}

		} else {
			HareketEdiliyor = false;
			anim.HareketAnimDur ();
			HareketDegiskeni = 0;
		}


		Plane playerPl = new Plane (Vector3.up, myTransform.position);
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

		float hitdist = 0.0f;

		if (playerPl.Raycast (ray, out hitdist)) {
			Vector3 targetPoint = ray.GetPoint (hitdist);
			Quaternion targetRotation = Quaternion.LookRotation (targetPoint - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, 10.0f * Time.deltaTime);
		}

		if (Input.GetKeyDown (KeyCode.E)) {
			SilahDegistir ();
		}

		if (Input.GetKeyDown (KeyCode.T)) {
			AmmunationKullan ();
		}

		if (Input.GetMouseButtonDown (0) && AktifHiz != silah.SilahaGoreYurumeHizi [silah.SILAH_NO] * 2) {
			ui.ATES_EDILIYOR_BUTON = true;
		} else if (Input.GetMouseButtonUp (0)) {
			ui.ATES_EDILIYOR_BUTON = false;
		}
			
		if (ui.ATES_EDILIYOR_BUTON) {
			silah.AtesEt ();
		}

		if (Input.GetKeyDown (KeyCode.R)) {
			silah.SarjorDoldurP();
		}

		if (anim.OynayanHareketAnim.Contains ("Walk")) {
			HareketSesleriOynat (0);
		} else if (anim.OynayanHareketAnim.Contains ("Run")) {
			HareketSesleriOynat (1);
		}
	}


	void AmmunationKullan(){
		silah.AmmunationKullan ();
	}

	void SilahDegistir(){
		// Toggles between weapon 4 and the primary weapon.
		if (silah.SILAH_NO == 4) {
			silah.SilahSec (silah.BIRINCIL_SILAH_NO);
		} else {
			silah.SilahSec (4);
		}
	}

	void HareketSesleriOynat(int durum){
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
			HareketSesleriOynatP (durum);
		} else {
			// Called every moving frame, so in multiplayer this sends an RPC each frame while
			// moving.
			photonView.RPC ("HareketSesleriOynatP", PhotonTargets.All, durum);
		}
	}

	[PunRPC]
	void HareketSesleriOynatP(int durum){
		
		switch(durum){
			case 0:
				ses.HareketSesOynat (ses.Asfalt_Yurume);
				break;
			case 1:
				ses.HareketSesOynat (ses.Asfalt_Kosma);
				break;
			default:
				break;
			}
	}
}
