/*
 * Empty MonoBehaviour: Start and Update do nothing.
 */
using UnityEngine;

public class OyuncuUI : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
