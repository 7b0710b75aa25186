/*
 * Turns on only the map chosen in the single-player menu, then rescans the A* pathfinding graph.
 * The map is chosen in Awake so that the scan in Start sees the right map.
 */
using UnityEngine;

public class HaritaYoneticisi : MonoBehaviour
{
    //Haritaninin kalıcılıgı için
    public static string PREF_HARITADA_KALINAN_LEVEL = "PREF_HARITADA_KALINAN_LEVEL";
    /// <summary>
    /// Holds one slot per map. Empty slots are skipped, and if the chosen index points at an empty
    /// slot, every map stays as it was.
    /// </summary>
    public Transform[] Haritalar = new Transform[5]; 

    void Awake()
    {
        Baslangic();
    }

    void Start()
    {
        AstarPath.active.Scan();
    }


    /// <summary> 
    /// Haritalarin reseti
    /// </summary>
    void Baslangic()
    {
        //SEÇİLEN BİR HARİTA VAR MI
        if (UITekOyunculu.SECILEN_HARITA_NO != -1 && Haritalar[UITekOyunculu.SECILEN_HARITA_NO]!=null)
        {
            //Bütün haritaları kapat
            for (int i = 0; i < Haritalar.Length; i++)
            {
                if (Haritalar[i] != null)
                {
                    Haritalar[i].gameObject.SetActive(false);
                }
            }
            //Seçilen haritayı aç
            Haritalar[UITekOyunculu.SECILEN_HARITA_NO].gameObject.SetActive(true);
        }
        else
        {
        }
    }
}
