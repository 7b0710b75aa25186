/*
 * Points up to five indicator objects at zombies taken from CanavarGenarator's shared list.
 * DusmanKontrol runs once a second, and in multiplayer only for the owner, handing each untracked
 * zombie to a free slot. TakibeBasla then turns that slot's object toward its zombie every frame
 * and frees the slot when the zombie goes inactive. HedefBosmu and TakipEdilenler, which is keyed
 * by transform instance ID, keep a zombie from being assigned twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OyuncuZombiHedefle : MonoBehaviour {

	public GameObject[] hedefler=new GameObject[5];
	/// <summary>
	/// HedefBosmu[i] true means slot i is free; its length, not that of hedefler, bounds the slot
	/// loop.
	/// </summary>
	private bool[] HedefBosmu=new bool[5];
	private List<int> TakipEdilenler=new List<int>(); 

	// Use this for initialization
	void Start () {
		for (int i = 0; i < HedefBosmu.Length; i++) {
			HedefBosmu [i] = true;
		}

		TakipEdilenler.Clear ();
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
			StartCoroutine (DusmanKontrol());
			
		} else {
			if (GetComponent<PhotonView>().isMine) {
				StartCoroutine (DusmanKontrol());
			}
	
		}

	}

	private IEnumerator DusmanKontrol(){
		while(true){
			
			// hedefSayisi serves only as a nonzero check; the loop walks the whole list. For
			// example, with 7 zombies and 5 free slots, the first five untracked zombies get slots
			// 0 to 4 and the rest wait for a later pass.
			int hedefSayisi = CanavarGenarator.BuLevelinZombileriTransform.Count > hedefler.Length ? hedefler.Length : CanavarGenarator.BuLevelinZombileriTransform.Count;
			if (hedefSayisi > 0) {
				for (int k = 0; k < CanavarGenarator.BuLevelinZombileriTransform.Count; k++) {
					for (int i = 0; i < HedefBosmu.Length; i++) {
						if (HedefBosmu [i] && !TakipEdilenler.Contains(CanavarGenarator.BuLevelinZombileriTransform[k].GetInstanceID())) {
							HedefBosmu [i] = false;
							TakipEdilenler.Add (CanavarGenarator.BuLevelinZombileriTransform[k].GetInstanceID());
							StartCoroutine (TakibeBasla (i, CanavarGenarator.BuLevelinZombileriTransform[k]));
						}
					}
				}
			}
			yield return new WaitForSeconds (1.0f);

		}
	
	}
	private IEnumerator TakibeBasla(int i,Transform hedef){
		Transform ben = hedefler [i].transform;
		GameObject hedefObje=hedef.gameObject;
		int id = hedef.GetInstanceID ();
		hedefler[i].SetActive (true);
		// Tracking lasts while the zombie object stays active. Afterwards the indicator is hidden
		// and both the ID and the slot are released for the next pass.
		while (hedefObje.activeSelf) {
			Vector3 dir = (hedef.position - ben.position);
			dir.Normalize ();

			if (dir != Vector3.zero) {
				Quaternion targetRotation = Quaternion.LookRotation (dir);
				// At 60 fps the blend factor is about 0.83, so the turn nearly completes each
				// frame; at 50 fps or lower it reaches 1 and snaps.
				ben.rotation = Quaternion.Slerp (ben.rotation, targetRotation, 50 * Time.deltaTime);
			} 
			yield return null;
					
		}
		hedefler [i].SetActive (false);
		TakipEdilenler.Remove (id);
		HedefBosmu [i] = true;
		yield return null;
	}





}
