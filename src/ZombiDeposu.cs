/*
 * Keeps a static pool of 100 zombies built from randomly chosen prefabs. Single player
 * instantiates and registers them here; in multiplayer only the master client creates them as
 * Photon scene objects, and this class does not add those to Zombiler. ZombiCikar returns a zombie
 * to the pool by deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;


public class ZombiDeposu : MonoBehaviour 
{
	private Transform myTranform;
	private PhotonView photonView;
	public GameObject[] ZombiPrefab = new GameObject[10];
	public static List<Transform> Zombiler = new List<Transform>();
	
	// Use this for initialization
	void Start () 
	{
		 myTranform = transform;		
		 photonView = GetComponent<PhotonView>();
		 Baslangic();
	}
	
	private void Baslangic()
	{
		if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER)
		{
			for (int i = 0; i < 100; i++) 
			{		 
				// Each copy draws its prefab uniformly from ZombiPrefab, so every slot of the
				// array must hold a prefab.
				ZombiEkle(Instantiate(ZombiPrefab[UnityEngine.Random.Range(0, ZombiPrefab.Length)], myTranform.position, Quaternion.identity).transform);
			}
		}
		else if (PhotonNetwork.isMasterClient)
		{
			for (int i = 0; i < 100; i++) 
			{		 
				PhotonNetwork.InstantiateSceneObject(ZombiPrefab[UnityEngine.Random.Range(0, ZombiPrefab.Length)].name, myTranform.position,Quaternion.identity, 0, null);
			}
		}
	}
	
	public static void ZombiEkle(Transform zombi)
	{
		Zombiler.Add(zombi);
	}
	/// <summary>
	/// Gives the first inactive zombie. If the list is empty or none is inactive, it gives null.
	/// </summary>
	public static Transform ZombiAl()
	{
		
		int i = 0;
		for (i = 0; i < Zombiler.Count; i++) 
		{
			if (!Zombiler[i].gameObject.activeSelf) 
			{			
				break;
			}
		}		
		
		// A failed search leaves i equal to Count, which yields null.
		return i < Zombiler.Count ? Zombiler[i] : null;
	}
	
	public static void ZombiCikar(Transform zombi)
	{		
		zombi.gameObject.SetActive(false);
	}
	
	void OnDestroy()
	{
		Zombiler.Clear();
	}
}
