/*
 * Destroys any object whose tag contains MERMI when it enters this trigger.
 */
using UnityEngine;

public class MermiYokEdenObstacles : MonoBehaviour {
    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag.Contains("MERMI")) {
            Destroy(col.gameObject);
        }
    }
}
