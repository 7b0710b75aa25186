using UnityEngine;

/// <summary>
/// Spawns pooled enemies at one of the spawn points. The per-level arrays are sized for ten levels,
/// and GenaratorPozlari for five points.
/// </summary>
public class ZombiGenarator : MonoBehaviour {

    #region OYUNDIZAYN DEGISKENLERI
    //Baslangictaki level numarası
    public int LevelSayisi;
    //Su anki level numarası
    private int SuAnkiLevel;

    //Bize ait transform
    private Transform myTranform;

    //Photonview
    private PhotonView photonView;

    //Ne kadar sonra cıkartma baslasıcak
    public float DirektCikarmaGecikme;

    //Zombi cikarmaya basladimi
    private bool cikarmaBasladi;

    #region CANAVAR DIZILERI
    //--------------------------------------------------------------------------------------------
    //Her level 10 level var burdan bunların onceden ayarlamasını yapabıliriz
    //Her Level için Bitis Duresi
    public float[] LevelSuresi = new float[10];

    //Her Level için Zombi Miktarı
    public int[] LevelBasinaZombiSayisi = new int[10];

    //Her Level için Yeti Mikarı
    public int[] LevelBasinaYetiSayisi = new int[10];
    //--------------------------------------------------------------------------------------------
    #endregion

    #region GENARATOR POZ
    //Her level 5 yerden canavarlar cikiyor
    public Transform[] GenaratorPozlari = new Transform[5];
    #endregion



    #endregion




    void Start() {
        //Bana ait transform
        cikarmaBasladi = false;
        myTranform = transform;
        photonView = GetComponent<PhotonView>();
        Baslangic();
    }

    private void Baslangic() {
        //Suanki level değerini ayarla
        SuAnkiLevel = 0;
        //Gerekli reset işlemlerini yap
        for (int i = 0; i < GenaratorPozlari.Length; i++) {
            // Hides the spawn marker meshes during play. Every slot must be assigned and carry a
            // MeshRenderer, or this throws.
            GenaratorPozlari[i].GetComponent<MeshRenderer>().enabled = false;
        }
        //***SINGLEPLAYER****
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.SINGLEPLAYER) {
            Invoke("ZombiCikart", DirektCikarmaGecikme);
        }
        //***MULTIPLAYER***
        else {
            if (PhotonNetwork.isMasterClient) {
            }
        }
    }

    private void LevelBaslaP() {
    }

    [PunRPC]
    private void ZombiCikart() {
        //Poza göre cikart
        Transform zombi = CanavarDeposu.ZombiAl();
        if (zombi == null) return;
        // Random.Range with int bounds excludes the maximum, so with 5 points the index is 0 to 4.
        zombi.transform.position = GenaratorPozlari[Random.Range(0, GenaratorPozlari.Length)].position;
        zombi.gameObject.SetActive(true);
    }
}
