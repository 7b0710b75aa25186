/*
 * Turns off the device screen's sleep timeout once, when the component starts.
 */
using UnityEngine;

public class DontSleep : MonoBehaviour
{
    void Start ()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
