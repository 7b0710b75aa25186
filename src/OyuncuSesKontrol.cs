/*
 * Plays single sounds on this object's AudioSource and footsteps on a separate source. A flag
 * throttles the footsteps, and an Invoke timer clears it. Walking clips can start again after 0.6
 * seconds and other clips after 0.35 seconds. Calls that arrive while the flag is set are dropped,
 * not queued.
 */
using UnityEngine;

public class OyuncuSesKontrol : MonoBehaviour {

	private AudioSource audi;
	private AudioSource Hareket_audi;


	////////////////////////DEGISKENLER
	public GameObject HareketAudi;

	public AudioClip Bagirma;

	public AudioClip AK47_Ates;
	public AudioClip M4A1_Ates;
	public AudioClip Submachine_Ates;
	public AudioClip Pistol_Ates;
	public AudioClip Shotgun_Ates;
	public AudioClip Minigun_Ates;

	public AudioClip AK47_M4A1_Reload;
	public AudioClip Shotgun_Reload;
	
	public AudioClip Asfalt_Kosma;
	public AudioClip Asfalt_Yurume;
	
	public AudioClip Torak_Kosma;
	public AudioClip Torak_Yurume;

	private bool HareketSesiOynuyor;
	////////////////////////DEGISKENLER	


	void Start()
	{
		audi = GetComponent<AudioSource>();
		Hareket_audi = HareketAudi.GetComponent<AudioSource>();
		HareketSesiOynuyor = false;
	}

	public void SesOynat(AudioClip ses)
	{
		// Null until Start runs, so calls made before then are ignored.
		if(audi == null)
			return;
		
		audi.clip = ses;
		audi.Play();
	}

	public void HareketSesOynat(AudioClip ses)
	{
		if(HareketSesiOynuyor == false)
		{
			if(audi == null)
				return;
			//Hareket sesi bir süre sonra tekrar çalınabilir, periyot halinde
			
			if(ses == Asfalt_Yurume || ses == Torak_Yurume)
				Invoke("HareketSesBitti",0.6f);
			else
				Invoke("HareketSesBitti",0.35f);
			// Set before playing, so repeated calls within the interval do nothing until
			// HareketSesBitti clears it.
			HareketSesiOynuyor = true;
			Hareket_audi.clip = ses;
			Hareket_audi.Play();
		}
	}

	void HareketSesBitti()
	{
		HareketSesiOynuyor = false;
	}
}
