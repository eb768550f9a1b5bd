using UnityEngine;

/// <summary>
/// A falling item; its speed is picked once in Start and is not recalculated when reused from the
/// pool.
/// </summary>
public class Item : MonoBehaviour {

	//speedY koja odredjuje brzinu spustanja itema
	private float speedY = 1.5f;
	
	//refrence iz Igra gdje je pristup svim varijablama i funkcijam
	private Igra igra;
	
	void Start () {
	
		igra = Camera.main.transform.GetComponent<Igra>();
		
		//granice brzine rastu s vremenom igre
		float _min = 2 * (igra.vreme / (igra.vreme+80)) + 0.9f;		
		float _max = 2.5f * (igra.vreme / (igra.vreme+80)) + 1.5f;
		
		//speedY je brzina spusrtanja itema izvodi se randomna funkcija izmedju min i max 
		speedY = Random.Range(_min, _max);
	}
	
	// Update is called once per frame
	void Update () {
		if (!igra.bZaustavi) {
			float dy = Time.deltaTime * speedY;
			
			//translacija itema u odnosu spustanja po Y osi koriseist se 
			// vrijeme izmedju prethodnog izvrsavanaj i trenutnog
			transform.position = transform.position - new Vector3(0, dy, 0);
			
		}
		
		// ukoliko je pozicija itema manja od -2 ili je kraj igre, item se vraca u pool
		if (transform.position.y < -2 || igra.bKraj) {
			// Returning to the pool in the game-over state also clears every falling item at once.
			igra.DeaktivirajItem (transform.name, 0 , 0);
		}
	}
}
