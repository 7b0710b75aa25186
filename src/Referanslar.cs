/*
 * Holds a static list of player transforms shared across scripts, emptied when this component is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Referanslar : MonoBehaviour {
	public static List<Transform> OYUNCULAR=new List<Transform>();

	void OnDestroy(){
		OYUNCULAR.Clear();
	}
}
