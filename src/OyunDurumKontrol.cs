using UnityEngine;
/// <summary>
/// The static fields outlive scene reloads. Unset, they default to the first enum members,
/// SINGLEPLAYER and MENU.
/// </summary>
public class OyunDurumKontrol : MonoBehaviour
{
    //**********OYUN MODU**********
    /// <summary>
    /// Oyun modu Tek oyunculu/Multiplayer
    /// </summary>
    public static OyunMod OYUN_MOD;

    public enum OyunMod
    {
        SINGLEPLAYER, MULTIPLAYER
    }
    //**********OYUN DURUMU**********
    /// <summary>
    /// Oyun durumu Oyun ici/Menu de
    /// </summary>
    public static OyunDurum OYUN_DURUM;

    //**********OYUN DURUM KODLARI*********
    public enum OyunDurum
    {
        MENU, OYUN, PAUSE
    }

    void Start()
    {

    }
}
