/*
 * Keeps a static reference to this component and caches the sibling OyuncuGenarate component when
 * the object starts.
 */
using UnityEngine;

public class DestekManager : MonoBehaviour {

    //Singleton
    public static DestekManager instance;
    //Destek parçaları
    public GameObject canDestek;

    private OyuncuGenarate ogenerate;

    void Start() {
        instance = GetComponent<DestekManager>();
        ogenerate = GetComponent<OyuncuGenarate>();
    }
}
