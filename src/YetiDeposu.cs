/*
 * Keeps a static pool of 100 yetis. Single player instantiates and registers them here; in
 * multiplayer only the master client creates them as Photon scene objects, and this class does not
 * add those to Yetiler. YetiCikar returns a yeti to the pool by deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;


public class YetiDeposu : MonoBehaviour 
{
	private Transform myTranform;
	private PhotonView photonView;
	public GameObject YetiPrefab = new GameObject();
	public static List<Transform> Yetiler = new List<Transform>();
	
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
				YetiEkle(Instantiate(YetiPrefab, myTranform.position, Quaternion.identity).transform);
			}
		}
		else if (PhotonNetwork.isMasterClient)
		{
			for (int i = 0; i < 100; i++) 
			{		 
				PhotonNetwork.InstantiateSceneObject(YetiPrefab.name, myTranform.position,Quaternion.identity, 0, null);
			}
		}
	}
	
	public static void YetiEkle(Transform yeti)
	{
		Yetiler.Add(yeti);
	}
	/// <summary>
	/// Gives the first inactive yeti. If the list is empty or none is inactive, it gives null.
	/// </summary>
	public static Transform YetiAl()
	{
		
		int i = 0;
		for (i = 0; i < Yetiler.Count; i++) 
		{
			if (!Yetiler[i].gameObject.activeSelf) 
			{			
				break;
			}
		}		
		
		// The loop leaves i at the first inactive index, or at Count if none is found; three
		// active yetis give i = 3 and null.
		return i < Yetiler.Count ? Yetiler[i] : null;
	}
	
	public static void YetiCikar(Transform yeti)
	{		
		yeti.gameObject.SetActive(false);
	}
	
	void OnDestroy()
	{
		// The static list is cleared so a later scene does not hold destroyed transforms.
		Yetiler.Clear();
	}
}
