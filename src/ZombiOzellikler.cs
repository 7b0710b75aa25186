/*
 * Holds the per-enemy tuning values read by the movement and health scripts. On each enable it
 * raises speed and health once for every level reached since the last raise, using
 * CanavarGenarator's current level.
 */
using UnityEngine;

public class ZombiOzellikler : MonoBehaviour
{
    public float HareketHizi;
    public float RotasyonHizi = 5;
    public float Can = 50;
    public float SaldirPathKontrolSuresiMax = 2;
    public float EtraftaDoalsPathKontrolSuresi = 10;
    public float EtraftaDolasmaCapi = 10;
    public float saldiriFps = 1;
    public float LevelBasiHizArtmaMiktari = 0.1f;
    public float LevelBasiCanArtmaMiktari = 10;
    public AnimatorOverrideController[] Ocontroller = new AnimatorOverrideController[4];

    private int GucArttirilanLevel = 1; 
    void OnEnable()
    {

        if (CanavarGenarator.instance != null)
        {
            if (CanavarGenarator.instance.SuAnkiLevel > 1)
                if (GucArttirilanLevel != CanavarGenarator.instance.SuAnkiLevel)
                {
                    // Example: raised up to level 1 and enabled at level 4, three passes add 0.3
                    // speed and 30 health and record level 4, so a later enable at level 4 adds
                    // nothing.
                    for (int i = GucArttirilanLevel; i < CanavarGenarator.instance.SuAnkiLevel; i++)
                    {
                        HareketHizi += LevelBasiHizArtmaMiktari;
                        Can += LevelBasiCanArtmaMiktari;
                        GucArttirilanLevel++;
                    }
                }
        }
    }
}
