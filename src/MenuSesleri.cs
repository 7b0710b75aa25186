/*
 * Plays menu sound clips through one AudioSource. Each Cal call replaces the current clip and cuts
 * off any sound still playing.
 */
using UnityEngine;

public class MenuSesleri : MonoBehaviour {

    //Singleton
    public static MenuSesleri instance;

    AudioSource audi;

    //Menu sesleri
    public AudioClip ButonClick;
    public AudioClip GeriDonButonClick;
    public AudioClip BolumSecButonClick;



    void Awake() {
        instance = GetComponent<MenuSesleri>();
    }

    void Start() {
        audi = GetComponent<AudioSource>();
    }

    public void Cal(AudioClip clip) {
        audi.clip = clip;
        audi.Play();
    }
}
