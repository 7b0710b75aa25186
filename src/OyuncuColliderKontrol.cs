/*
 * Tracks the player's health and reacts to trigger contacts with attack colliders, gold pickups
 * and health pickups. DarbeAl subtracts damage, briefly shows the damage mesh, refreshes the
 * indicators and, at zero or below, destroys the player and hands over to the end-game or network
 * controller. The indicators are the shared HUD fill image and text plus two sprites whose colour
 * shifts from green to red. In multiplayer only the owning client detects hits and broadcasts
 * DarbeAl, so every client subtracts the same amount once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OyuncuColliderKontrol : MonoBehaviour {

	/// <summary>
	/// Current health. It is reset to the maximum ozellik.Can on every enable.
	/// </summary>
	float AktifCan;

	public GameObject HasarAlma;
	MeshRenderer renderer;

	PhotonView photonView;
	Transform myTransform;

	/// <summary>
	/// Shared HUD elements found by the scene names CAN_IMAGE and CAN_TEXT.
	/// </summary>
	[HideInInspector] public Image CanImage;
	[HideInInspector] public Text CanText;
	public GameObject CanImageDairesel;
	public GameObject CanImageDaireselYon;

	SpriteRenderer DaireselCan;
	SpriteRenderer DaireselYon;

	[HideInInspector] public OyuncuOzellik ozellik;
	OyuncuKameraTakip oyuncuKamera;

	void Awake(){
		renderer = HasarAlma.GetComponent<MeshRenderer> ();
		photonView = GetComponent<PhotonView> ();
		ozellik = GetComponent<OyuncuOzellik> ();
		DaireselCan = CanImageDairesel.GetComponent<SpriteRenderer> ();
		DaireselYon = CanImageDaireselYon.GetComponent<SpriteRenderer> ();
		oyuncuKamera = GetComponent<OyuncuKameraTakip> ();

		CanImage = GameObject.Find ("CAN_IMAGE").GetComponent<Image> ();
		CanText = GameObject.Find ("CAN_TEXT").GetComponent<Text> ();
	
		myTransform = transform;
	}

	void OnEnable(){
		Baslangic ();
	}

	void Baslangic(){
		// OnEnable runs after this component's Awake, so ozellik is already set here.
		AktifCan = ozellik.Can;
		CanGostergeleriAyarla ();
	}

	public void OnTriggerEnter(Collider col){
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
			// HASAR ALDI
			if (col.name == "Saldiri") {

				// Base damage is 10, or 20 when the attacker's parent name contains "Yeti".
				float HasarMiktar = 10;

				if (col.transform.parent != null && col.transform.parent.name.Contains ("Yeti")) {
					HasarMiktar = 20;
				}

				if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
					DarbeAl (HasarMiktar);
				} else {
					photonView.RPC ("DarbeAl", PhotonTargets.All, HasarMiktar);
				}
			}

			//ALTIN TOPLADI
			if (col.name.Contains ("Altin")) {
				OyunIciStaticDegiskenler.ToplanilanAltin++;
				Destroy (col.gameObject);
			}

			//CAN TOPLADI
			if(col.tag.Contains("DestekCan")){
				// Heals 20 capped at the maximum: with a maximum of 100, 90 becomes 100 and 50
				// becomes 70.
				if (AktifCan + 20 > ozellik.Can) {
					AktifCan = ozellik.Can;
				} else {
					AktifCan = AktifCan + 20;
				}

				CanGostergeleriAyarla ();
				Destroy (col.gameObject);
			}
		
		}else{

			float hasarMiktar = 10;

			if(col.transform.parent != null)
			if (col.transform.parent.name.Contains ("Yeti")) {
				hasarMiktar = 20;
			}

			// Gated by isMine so one client reports the hit and the RPC applies it everywhere,
			// instead of each client subtracting on its own.
			if (col.name == "Saldiri" && photonView.isMine) {
				if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
					DarbeAl (hasarMiktar);
				} else {
					photonView.RPC ("DarbeAl", PhotonTargets.All, hasarMiktar);
				}
			}

			//ALTIN TOPLADI
			if (col.name.Contains ("Altin")) {
				OyunIciStaticDegiskenler.ToplanilanAltin++;
				Destroy (col.gameObject);
			}

			//CAN TOPLADI
			if(col.tag.Contains("DestekCan")){
				if (AktifCan + 20 > ozellik.Can) {
					AktifCan = ozellik.Can;
				} else {
					AktifCan = AktifCan + 20;
				}

				CanGostergeleriAyarla ();
				Destroy (col.gameObject);
			}
		}
	}

	[PunRPC]
	public void DarbeAl(float miktar){
		AktifCan -= miktar;
		CanGostergeleriAyarla ();

		if (renderer != null) {
			renderer.enabled = true;
		}
		// Hides the damage mesh again 0.25s later; each hit schedules its own hide.
		Invoke ("DeaktifHasarAlma", 0.25f);

		if (AktifCan <= 0) {
			
			if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
				UIOyunBitis.instance.OyunBitisMenuAktiflestir (UIOyunBitis.DEAD);

				// Destroy takes effect at the end of the frame, so myTransform is still valid for
				// the removal from Referanslar.OYUNCULAR.
				Destroy (myTransform.gameObject);
				Referanslar.OYUNCULAR.Remove (myTransform);
			} else {
				Destroy (myTransform.gameObject);
				Referanslar.OYUNCULAR.Remove (myTransform);

				OyunIciPhotonNetworkKontrol.instance.HerkesOlduMultiGirisAcveOyunuResetleP ();

				// Only the owner's client moves its camera to another player and marks itself
				// dead.
				if (photonView.isMine) {
					OyunIciPhotonNetworkKontrol.instance.KameraDigerOyuncuyuTakipEtsin ();
					OyunIciPhotonNetworkKontrol.instance.OYUNCU_OLU = true;
				}
			}
		}
	}

	void DeaktifHasarAlma(){
		renderer.enabled = false;
	}

	void CanGostergeleriAyarla(){

		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {

			CanProgressUIAyarla ();

			// Negative health is shown as "0".
			CanText.text = AktifCan >= 0 ? AktifCan.ToString () : "0";

			// The colour fraction is (max - current) / max, so 25 of 100 gives 0.75, mostly red.
			// Color.Lerp clamps it, so negative health shows pure red.
			DaireselCan.color = Color.Lerp (Color.green, Color.red, (ozellik.Can - AktifCan) / ozellik.Can);			
			DaireselYon.color = Color.Lerp (Color.green, Color.red, (ozellik.Can - AktifCan) / ozellik.Can);			

		}else{
			// The HUD is shared, so only the owner's health writes to it; the world-space sprites
			// update on every client.
			if (photonView.isMine) {

				CanProgressUIAyarla ();

				CanText.text = AktifCan >= 0 ? AktifCan.ToString () : "0";
			}

			DaireselCan.color = Color.Lerp (Color.green, Color.red, (ozellik.Can - AktifCan) / ozellik.Can);			
			DaireselYon.color = Color.Lerp (Color.green, Color.red, (ozellik.Can - AktifCan) / ozellik.Can);			


		}
	}

	void CanProgressUIAyarla(){
		// Stopping by name before starting keeps a single fill animation running toward the newest
		// value.
		StopCoroutine ("LevelProgressiniLerple");
		StartCoroutine ("LevelProgressiniLerple");
	}

	IEnumerator LevelProgressiniLerple() {
		float Hiz = 5;

		// The lerp factor grows by deltaTime*5 each 0.05s step, so the fill closes in faster over
		// time. The loop ends once the fill is within 0.01 of current/max.
		float ilerlemeZamani = Time.deltaTime * Hiz;

		while (Mathf.Abs (AktifCan / ozellik.Can - CanImage.fillAmount) > 0.01f) {
			CanImage.fillAmount = Mathf.Lerp (CanImage.fillAmount, AktifCan / ozellik.Can, ilerlemeZamani);  
			ilerlemeZamani += Time.deltaTime * Hiz;
			yield return new WaitForSeconds (0.05f);
		}

		yield return null;
	}
}
