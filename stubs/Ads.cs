// Stand-in for the game scene's ad component: it shows no ad, so Interfejs loads the next scene itself.
using UnityEngine;

public class Ads : MonoBehaviour {
	public bool PrikaziRekalmu () { return false; }
}
