/*
 * Passes the pause menu's animation events to the same Interfejs handlers the end-score menu uses.
 */
using UnityEngine;

public class MeniPauzaEvents : MonoBehaviour {
	
	private Interfejs intf;
	
	// Use this for initialization
	void Start () {
		intf = Camera.main.transform.GetComponent<Interfejs>();
	}
	
	public void UpAnimEnd(){
		intf.MeniScoreUpAnimEnd();
	}
	
	public void DownAnimEnd(){
		intf.MeniScoreDownAnimEnd();
	}	
}
