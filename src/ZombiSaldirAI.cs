/*
 * Caches the parent's ZombiHaraketAI and its own sphere collider, and checks triggers for objects
 * tagged Oyuncu.
 */
using UnityEngine;

public class ZombiSaldirAI : MonoBehaviour {
    ZombiHaraketAI ai;
    private SphereCollider farkindalik;

    void Start() {
        ai = transform.parent.GetComponent<ZombiHaraketAI>();
        farkindalik = GetComponent<SphereCollider>();
    }

    void OnTriggerEnter(Collider col) {
        if (col.tag == "Oyuncu") {
        }
    }
}
