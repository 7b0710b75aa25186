/*
 * Keeps a zombie's pose consistent across Photon clients. The owner pushes position and rotation
 * into each serialization stream. In MULTIPLAYER mode, non-owners save what arrives, and Update
 * eases the local transform toward it.
 */
using UnityEngine;

public class ZombiNetwork : Photon.MonoBehaviour
{
    string OynayanAnim;
    Transform myTransform; // this transform   

    OyuncuAnimatorKontrol anim;

    OyuncuSilahKontrol silah;

    private Vector3 realPosition = Vector3.zero;
    private Quaternion realRotation = Quaternion.identity;



    void Start()
    {
        myTransform = transform;
        anim = GetComponent<OyuncuAnimatorKontrol>();
        silah = GetComponent<OyuncuSilahKontrol>();
        Baslangic();
    }

    void Baslangic()
    {
        OynayanAnim = "-1";
    }

    void Update()
    {
        if (OyunDurumKontrol.OYUN_MOD == OyunDurumKontrol.OyunMod.MULTIPLAYER && photonView.isMine == false)
        {
            // Each frame moves deltaTime*5 of the way, about one twelfth at 60 fps, so network
            // updates blend in smoothly.
            myTransform.position = Vector3.Lerp(myTransform.position, realPosition, Time.deltaTime * 5); //Move player       
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, realRotation, Time.deltaTime * 5); // rotate player
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // A null cached transform means Start has not run, and the write pass is skipped.
            if (myTransform == null)
                return;
            //We own this player: send the others our data
            stream.SendNext(myTransform.position);
            stream.SendNext(myTransform.rotation);
        }
        else
        {
            //Network player, receive data
            this.realPosition = (Vector3)stream.ReceiveNext();
            // Unpacked in send order: position first, then rotation.
            this.realRotation = (Quaternion)stream.ReceiveNext();
        }
    }
}
