/*
 * Moves the main camera each frame toward the followed player's position plus a fixed offset,
 * using SmoothDamp. The target is assigned by OyuncuHareketKontrolor on enable.
 */
using UnityEngine;

public class OyuncuKameraTakip : MonoBehaviour {

	private Transform Kamera;
	/// <summary>
	/// Offset added to the player's position to get the camera goal.
	/// </summary>
	public Vector3 kameraBaslangicPozisyonu;

	public float TakipHiz = 0.1f;
	public float MaxTakipHiz = 20;
	/// <summary>
	/// SmoothDamp's velocity, kept between frames through ref.
	/// </summary>
	private Vector3 hizVektoru;

	[HideInInspector] public Transform oyuncuTransform;
	PhotonView photonView;

	void Start(){
		photonView = GetComponent<PhotonView> ();
		Kamera = Camera.main.GetComponent<Transform> ();
	}

	void Update(){
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
			// With no target, for example after the player object is destroyed, the camera stays
			// where it is.
			if (oyuncuTransform != null) {
				Kamera.position = Vector3.SmoothDamp (Kamera.position, kameraBaslangicPozisyonu + oyuncuTransform.position, ref hizVektoru, TakipHiz, MaxTakipHiz);
			}
		} else {
			if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER && oyuncuTransform != null) {
				Kamera.position = Vector3.SmoothDamp (Kamera.position, kameraBaslangicPozisyonu + oyuncuTransform.position, ref hizVektoru, TakipHiz, MaxTakipHiz);

			}
		}
	}
}
