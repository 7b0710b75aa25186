using UnityEngine;

public class OyunIciPhotonNetworkKontrol : Photon.PunBehaviour
{
    public static OyunIciPhotonNetworkKontrol instance;

    public static int OYUNCU_ID;
    public bool OYUNCU_OLU;

    private void Awake()
    {
        instance = GetComponent<OyunIciPhotonNetworkKontrol>();
    }

    void Start()
    {
        OYUNCU_OLU = false;
    }

    //Bu kod sadece master oyuncuda IsMasterClient()
    //Counda oyuncu sayısı
    private void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        // Resends the starting info each time another player joins the room.
        UIMultiplayerGiris.instance.BaslangicBilgileriGonder();
    }
    //Herkes öldügünde multiGiris tekrar açılır ve tüm oda resetsler
	public void HerkesOlduMultiGirisAcveOyunuResetleP()
    {
        if (Referanslar.OYUNCULAR.Count==0)
        {
            // Reloads the current scene only once no player is left in Referanslar.OYUNCULAR.
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    //Eğer diger oyuncu öldüyse kameramız onu kovalasın
    public void KameraDigerOyuncuyuTakipEtsin()
    {
        if (Referanslar.OYUNCULAR.Count>0)
        {
            // The camera follows the first remaining player.
            GetComponent<OyuncuKameraTakip>().oyuncuTransform = (Referanslar.OYUNCULAR[0]);
        }
    }
}
