/*
 * Passes the end-score menu's animation events to the Interfejs component on the main camera.
 */
using UnityEngine;

public class MeniEndScoreEvents : MonoBehaviour {
	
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
