using UnityEngine;

/// <summary>
/// The player: tilt moves it, a tap makes it jump, it catches the falling items, and the bottle
/// that reaches it ends the game.
/// </summary>
public class Pet : MonoBehaviour {

	public float brzina = 5;
	public float skok = 20;
	public float gravitacija = 20;
	public float doseg = 1;

	//pauza prije menija za kraj
	public float pauza = 1;

	private float startY;
	private float brzinaY = 0;
	private Igra igra;
	private Interfejs intf;

	void Start () {
		igra = Camera.main.transform.GetComponent<Igra>();
		intf = Camera.main.transform.GetComponent<Interfejs>();
		startY = transform.position.y;
	}

	void Update () {
		if (igra.bZaustavi || igra.bKraj) {
			return;
		}

		//skace samo sa pocetne visine
		if (transform.position.y <= startY) {
			brzinaY = Input.GetMouseButtonDown(0) ? skok : 0;
		}
		brzinaY = brzinaY - gravitacija * Time.deltaTime;

		float x = transform.position.x + Input.acceleration.x * brzina * Time.deltaTime;
		float y = Mathf.Max(startY, transform.position.y + brzinaY * Time.deltaTime);
		transform.position = new Vector3(x, y, transform.position.z);

		foreach (GameObject item in GameObject.FindGameObjectsWithTag("item")) {
			if (Dohvati(item)) {
				igra.poeni++;
				intf.SetScore(igra.poeni);
				igra.DeaktivirajItem(item.name, 1, 0);
			}
		}

		foreach (GameObject boca in GameObject.FindGameObjectsWithTag("boca")) {
			if (Dohvati(boca)) {
				igra.bKraj = true;
				igra.Pauziraj();
				igra.PodesiStatistiku();
				intf.PrikaziMeniKraj(igra.poeni, pauza);
				break;
			}
		}
	}

	bool Dohvati(GameObject o){
		return Mathf.Abs(o.transform.position.x - transform.position.x) < doseg && Mathf.Abs(o.transform.position.y - transform.position.y) < doseg;
	}
}
