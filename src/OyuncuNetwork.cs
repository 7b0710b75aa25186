/*
 * Keeps remote copies of a player in place over Photon. The owner writes position and rotation in
 * OnPhotonSerializeView, other clients read them into realPosition and realRotation, and Update
 * eases the transform toward those values. It also sets the player's name label for the current
 * mode.
 */
using UnityEngine;

public class OyuncuNetwork : Photon.MonoBehaviour {

	int OynayanIdleAnimNo;
	string OynayanSilahAnim;
	string OynayanHareketAnim;
	float OynayanYatayDurusAcisi;

	Transform myTransform;
	OyuncuAnimatorKontrol anim;
	OyuncuSilahKontrol silah;
	OyuncuOzellik ozellik;

	/// <summary>
	/// Latest state received from the owner; it starts at the origin until the first update
	/// arrives.
	/// </summary>
	private Vector3 realPosition = Vector3.zero;
	private Quaternion realRotation = Quaternion.identity;

	void Start () {
		myTransform = transform;
		anim = GetComponent<OyuncuAnimatorKontrol> ();
		silah = GetComponent<OyuncuSilahKontrol> ();
		ozellik = GetComponent<OyuncuOzellik> ();

		Baslangic ();
	}

	void Baslangic(){
		OynayanIdleAnimNo = 0;
		OynayanSilahAnim = "-1";
		OynayanHareketAnim = "-1";
		OynayanYatayDurusAcisi = 0.6f;

		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
			// The same " Player <owner ID>" text that OyuncuHareketKontrolor uses as the object
			// name.
			ozellik.Text_Isim.text = " Player " + photonView.owner.ID;
		}else{
			ozellik.Text_Isim.text = "Player"; 
		}
	}

	void Update(){
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER) {
			if (!photonView.isMine) {
				// Eases toward the received pose: at 60 fps, deltaTime*5 is about 0.083, so each
				// frame covers about 8% of the remaining gap.
				myTransform.position = Vector3.Lerp(myTransform.position, realPosition, Time.deltaTime * 5);
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, realRotation, Time.deltaTime * 5);
			}
		}
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info){

		if (stream.isWriting) {
			// Skips writing if Start has not yet cached the transform.
			if(myTransform == null){
				return;
			}

			// The reader must take values in this same order, position then rotation.
			stream.SendNext(myTransform.position);
			stream.SendNext(myTransform.rotation);

		}else{
			realPosition = (Vector3)stream.ReceiveNext();
			realRotation = (Quaternion)stream.ReceiveNext();
		}

	}
}
