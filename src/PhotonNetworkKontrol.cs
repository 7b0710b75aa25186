using UnityEngine;

public class PhotonNetworkKontrol : Photon.PunBehaviour
{
    public bool NetworkKonsol;

    /// <summary>
    /// Baglanti ayarlari
    /// </summary>
    public static void PhotonBaglantiKur()
    {
        
        // Does nothing when already connected, so repeated calls do not reconnect.
        if (!PhotonNetwork.connected)
        {
            PhotonNetwork.automaticallySyncScene = false;
            PhotonNetwork.autoCleanUpPlayerObjects = true;
            PhotonNetwork.logLevel = PhotonLogLevel.ErrorsOnly;

            // "1.0" is the game version, and PUN only matches clients that use the same version
            // string.
            PhotonNetwork.ConnectUsingSettings("1.0");
        }
    }
    /// <summary>
    /// Baglanti kes
    /// </summary>
    public static void PhotonBaglantiKes()
    {
        PhotonNetwork.Disconnect();
    }
    /// <summary>
    /// Oyun kur
    /// </summary>
    /// <param name="roomadi"></param>
    public static void OyunKur(string roomadi)
    {
        RoomOptions odaAyarlari = new RoomOptions();
        // Rooms hold two players, so a third join attempt fails.
        odaAyarlari.maxPlayers = 2;
        odaAyarlari.isVisible = true;

        // Passing a null lobby uses the default lobby.
        PhotonNetwork.CreateRoom(roomadi, odaAyarlari, null);
    }
    /// <summary>
    /// Rastgele oyuna katıl
    /// </summary>
    public static void RastgeleOyunaKatil()
    {
        PhotonNetwork.JoinRandomRoom();
    }
    /// <summary>
    /// Belli bi oyuna katıl
    /// </summary>
    /// <param name="odaAdi"></param>
    public static void OyunaKatil(string odaAdi)
    {
        PhotonNetwork.JoinRoom(odaAdi);
    }

    #region configler
    //PUN calisma metotları
    private void OnFailedToConnectToPhoton() //sunucuya baglanmadı
    {
    }

    private void OnDisconnectedFromPhoton() //sunucudan koptu
    {
    }

    private void OnCreatedRoom() //Oda Kuruldu
    {
    }

    private void OnJoinedRoom() //Odaya girildi
    {
        // The count includes this client: the creator gets 1 and the joiner gets 2.
        OyunIciPhotonNetworkKontrol.OYUNCU_ID = PhotonNetwork.room.playerCount;
    }

    private void OnPhotonPlayerConnected(PhotonPlayer player) //Biri baglandı
    {
    }

    private void OnPhotonRandomJoinFailed()
    {

    }

    private void OnPhotonCreateRoomFailed()
    {

    }

    #endregion
 }
