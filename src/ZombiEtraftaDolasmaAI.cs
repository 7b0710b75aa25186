/*
 * Trigger on a zombie's child that fetches its parent's ZombiHaraketAI and checks entering
 * colliders for the Oyuncu tag.
 */
using UnityEngine;

public class ZombiEtraftaDolasmaAI : MonoBehaviour 
{	
	private ZombiHaraketAI ai;
	
	void Start()
	{
		ai = transform.parent.GetComponent<ZombiHaraketAI>();
	}
		
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Oyuncu") 
		{
			
		}
	}
}
