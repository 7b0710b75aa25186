/*
 * Runs a two-player Photon lobby: each client takes slot 0 if it is the master client and slot 1
 * otherwise, announces its name, toggles a ready flag and exchanges chat lines through RPCs. On
 * every client, Ready holds the last received state of each slot. When the master sees slots 0 and
 * 1 both ready, it tells all clients to open the game panel and spawn their player, and two
 * seconds later it starts the monster generator.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIMultiplayerGiris : MonoBehaviour 
{
	private int Siram;
	PhotonView photonView;
	public static UIMultiplayerGiris instance;

	public GameObject ReadyImage;
	public GameObject NotReadyImage;

	public Text ChatText;
	public InputField GonderilecekText;

	public bool[] Ready               = new bool[4];
	public GameObject[] OyuncuResimleri   = new GameObject[4];
	public GameObject[] OyuncuIsimleri    = new GameObject[4];
	public GameObject[] OyuncuReady       = new GameObject[4];
	public GameObject[] OyuncuNotReady    = new GameObject[4];

	// Use this for initialization
	void Start () 
	{
		instance    = GetComponent<UIMultiplayerGiris>();
		photonView  = GetComponent<PhotonView>();

		for(int i=0;  i<Ready.Length;i++)
		{
			Ready[i] = false;
		}

		for(int i=0;  i<OyuncuResimleri.Length;i++)
		{
			OyuncuResimleri[i].SetActive(false);
		}
		for(int i=0;  i<OyuncuIsimleri.Length;i++)
		{
			OyuncuIsimleri[i].SetActive(false);
		}
		for(int i=0;  i<OyuncuReady.Length;i++)
		{
			OyuncuReady[i].SetActive(false);
		}
		for(int i=0;  i<OyuncuNotReady.Length;i++)
		{
			OyuncuNotReady[i].SetActive(false);
		}

		if(OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER)
		{
			Siram = 0;
			if(!PhotonNetwork.isMasterClient)
			{
				Siram = 1;
			}
			BaslangicBilgileriGonder();
		}
	}

	public void BaslangicBilgileriGonder()
	{
		StartCoroutine(IEBaslangicBilgileriGonder(Siram));
	}

	IEnumerator IEBaslangicBilgileriGonder(int siram)
	{
		// The announcement goes to All without buffering and is sent five times, at about 0, 1, 3,
		// 6 and 9 seconds.
		photonView.RPC("BaslangicBilgileriGonder",PhotonTargets.All,Siram," Player " + PhotonNetwork.player.ID.ToString());
		yield return new WaitForSeconds(1);
		photonView.RPC("BaslangicBilgileriGonder",PhotonTargets.All,Siram," Player " + PhotonNetwork.player.ID.ToString());
		yield return new WaitForSeconds(2);
		photonView.RPC("BaslangicBilgileriGonder",PhotonTargets.All,Siram," Player " + PhotonNetwork.player.ID.ToString());
		yield return new WaitForSeconds(3);
		photonView.RPC("BaslangicBilgileriGonder",PhotonTargets.All,Siram," Player " + PhotonNetwork.player.ID.ToString());
		yield return new WaitForSeconds(3);
		photonView.RPC("BaslangicBilgileriGonder",PhotonTargets.All,Siram," Player " + PhotonNetwork.player.ID.ToString());
		yield return null;
	}

	[PunRPC]
	void BaslangicBilgileriGonder(int sira, string name)
	{
		// Slot numbers outside any of the widget arrays are ignored, so an RPC argument can never
		// index past them.
		if(sira < 0 || sira >= OyuncuResimleri.Length || sira >= OyuncuIsimleri.Length
		   || sira >= OyuncuReady.Length || sira >= OyuncuNotReady.Length)
		{
			return;
		}
		OyuncuResimleri[sira].SetActive(true);
		OyuncuIsimleri[sira].GetComponent<UnityEngine.UI.Text>().text = name;
		OyuncuIsimleri[sira].SetActive(true);
		// Announcing a slot shows its ready state as last received.
		OyuncuReady[sira].SetActive(Ready[sira]);
		OyuncuNotReady[sira].SetActive(!Ready[sira]);
	}

	void OyuncuDurumGonderP()
	{
		// AllBuffered keeps these calls on the server, so clients that join later replay the
		// buffered ready changes.
		photonView.RPC("OyuncuDurumGonder",PhotonTargets.AllBuffered,Siram,Ready[Siram]);
	}

	[PunRPC]
	void OyuncuDurumGonder(int sira, bool durum)
	{
		if(sira < 0 || sira >= Ready.Length || sira >= OyuncuReady.Length || sira >= OyuncuNotReady.Length)
		{
			return;
		}
		Ready[sira] = durum;
		if(durum)
		{
			OyuncuReady[sira].SetActive(true);
			OyuncuNotReady[sira].SetActive(false);
		}
		else
		{
			OyuncuReady[sira].SetActive(false);
			OyuncuNotReady[sira].SetActive(true);
		}

		// Only the master starts the match, and only slots 0 and 1 are checked.
		if(PhotonNetwork.isMasterClient && Ready[0] && Ready[1])
		{
			StartCoroutine(OyunuBaslat());
		}
	}

	IEnumerator OyunuBaslat()
	{
		// Ready is cleared first, so a later ready message cannot start the match again until both
		// slots are set ready once more.
		for(int i=0;i<Ready.Length;i++)
		{
			Ready[i] = false;
		}
		photonView.RPC("OyuncuDogVeMenuAktiflestir",PhotonTargets.All);
		yield return new WaitForSeconds(2);
		// This runs only on the master, because only the master enters this coroutine.
		CanavarGenarator.instance.CikartmaBaslaP();
		yield return null;
	}

	[PunRPC]
	void OyuncuDogVeMenuAktiflestir()
	{
		UIMenuDegistirmeOyunIci.instance.Aktiflestir(UIMenuDegistirmeOyunIci.instance.Menu_Oyun);
		GetComponent<OyuncuGenarate>().OyuncuOlustur();
	}

	public void AnaMenuyeDon()
	{
		PhotonNetwork.Disconnect();
		Application.LoadLevel("AnaMenu");
	}

	public void ChangeReadyState()
	{
		// The local slot's flag flips first, then the images swap and the new state is broadcast.
		// For example, false becomes true, ReadyImage hides and NotReadyImage shows.
		Ready[Siram] = !Ready[Siram];
		if(Ready[Siram])
		{
			ReadyImage.SetActive(false);
			NotReadyImage.SetActive(true);
		}
		else
		{
			NotReadyImage.SetActive(false);
			ReadyImage.SetActive(true);
		}
		OyuncuDurumGonderP();
	}


	public void YaziGonder()
	{
		// The call is buffered, so later joiners receive the chat history. Each line is prefixed
		// with the sender's Photon player ID.
		photonView.RPC("YaziGonderP",PhotonTargets.AllBuffered,(" Player " + PhotonNetwork.player.ID.ToString() + " : " + GonderilecekText.text));
		GonderilecekText.text = " ";
	}
	
	[PunRPC]
	void YaziGonderP(string text)
	{
		ChatText.text += text + "\n";
	}
}
