/*
 * Spins its object around world Y at 200 degrees per second.
 */
using UnityEngine;

public class Altin : MonoBehaviour
{
    private Transform myTransform;

    void Start()
    {
        myTransform = transform;
    }

    void Update()
    {
        myTransform.Rotate(0.0f, Time.deltaTime * 200f, 0.0f, Space.World);
    }
}
