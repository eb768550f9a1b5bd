using UnityEngine;

/// <summary>
/// A sprite button of the main menu: a click raises OnBtnClick with the button's object.
/// </summary>
public class BtnClick : MonoBehaviour {

	public delegate void OnBtnClickEventHandler(GameObject _button);
	public static event OnBtnClickEventHandler OnBtnClick;

	//true dok je otvoren panel statistike
	public static bool bMeni = false;

	void OnMouseDown () {
		//panel statistike pokriva ostala dugmad, radi samo njegovo
		if (OnBtnClick != null && (!bMeni || transform.name == "btnStatClose")) {
			OnBtnClick(gameObject);
		}
	}
}
