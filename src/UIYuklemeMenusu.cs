using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yukleme ekrani: bir yazi ile acilir, is bitince kapanir.
/// </summary>
public class UIYuklemeMenusu : MonoBehaviour {

	public static UIYuklemeMenusu instance;
	public GameObject YuklemeMenu;
	public Text YuklemeText;

	void Awake () {
		instance = GetComponent<UIYuklemeMenusu>();
	}

	public void YuklemeBaslat(string yazi){
		YuklemeText.text = yazi;
		YuklemeMenu.SetActive (true);
	}

	public void YuklemeBitir(){
		YuklemeMenu.SetActive (false);
	}
}
