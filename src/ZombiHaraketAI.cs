/*
 * Empty movement component that ZombiSaldirAI looks up on its parent object.
 */
using UnityEngine;
using Pathfinding;

public class ZombiHaraketAI : MonoBehaviour {
}
