/*
 * Static counters for kills of each enemy type and for gold and experience collected. Start sets
 * them to zero, so every scene run counts from zero.
 */
using UnityEngine;

public class OyunIciStaticDegiskenler : MonoBehaviour
{
    //Bitirilme sonucu bilgileri
    public static int OldurulenZombi;
    public static int OldurulenYeti;
    public static int OldurulenAstro;
    public static int OldurulenSkeleton;


    public static int ToplanilanAltin;
    public static int ToplanilanExp;

    void Start()
    {
        OldurulenZombi = 0;
        OldurulenYeti = 0;
        OldurulenAstro = 0;
        OldurulenSkeleton = 0;
        ToplanilanAltin = 0;
        ToplanilanExp = 0;
    }
}
