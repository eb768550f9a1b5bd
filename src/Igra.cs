/*
 * Runs one game round: it holds the score, the elapsed time and a pause flag that items and the
 * interface read, and it spawns falling items. The round waits paused until the first tap calls
 * Nastavi, which starts a self-rescheduling coroutine for single items and repeating invokes for
 * pattern rows and bottles; Pauziraj cancels those invokes. Items come from a reuse pool, where
 * KreirajItem revives an inactive entry or instantiates a new one and DeaktivirajItem hides one
 * again by its name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Igra : MonoBehaviour {
	public GameObject prefItem;
	public GameObject prefBoca;
	public int highScore;
	
	private Audio audioC;
	private bool _bKraj = false;
	
	public Sprite[] itemiSpr;
	
	//refrence za pet
	private GameObject pet;
	/// <summary>
	/// Seconds of unpaused play. It grows only while bZaustavi is false, and exactly 0 marks a
	/// round that has not started yet.
	/// </summary>
	public float vreme;
	
	//refrence za TAP_TILT
	private GameObject TAP_TILT;
	/// <summary>
	/// Starts true, so nothing spawns or moves until the first tap.
	/// </summary>
	public bool bZaustavi = true;
	
	/// <summary>
	/// A first wait of 0 lets the first coroutine pass run at once.
	/// </summary>
	private float vremeKreiranjaItema = 0f;
	
	// metrike
	private int MaxPozItemaX = 7;
	/// <summary>
	/// Column c maps to x = (c - 3) * 1.33, so columns 0 to 6 span -3.99 to 3.99.
	/// </summary>
	private float razmakItemaX = 1.33f;
	
	// pozicija-sakrivanja
	private Vector3 hidePos = new Vector3(100, 100, 0);
	
	//poeni
	public int poeni = 0;
	
	// lista objekata koji su u pool-u
	private List<poolItem> poolItemsList =  new List<poolItem>();
	
	public bool bKraj
	{
		get { return _bKraj; }
		set {_bKraj = value; } 
	}
	
	void Awake()
	{
		
		if (!GlavniMeni.bSplash) {
			GlavniMeni.bSplash = true;
			Application.LoadLevel("splashScreen");
		}
				
		
		
	}
	
	// Use this for initialization
	void Start () {
		//postavljayne vremena na nulu
		vreme = 0;
		
		if (GameObject.Find ("AUDIO") != null) {
			audioC = GameObject.Find ("AUDIO").transform.GetComponent<Audio>();
		}
	
		
		poeni = 0;
		
		highScore = Statistics.GetHighScore ();
		
		//refrence za pet
		pet = GameObject.Find("pet");
		
		//zaustavi ima vrednost true
		bZaustavi = true;
		
		//refrence za TAP_TILT
		TAP_TILT = GameObject.Find("TAP_TILT");
		
		//pozicija TAP_TILT na sceni
		TAP_TILT.transform.position = new Vector3(0, 9, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (!bZaustavi) {
					
			vreme = vreme + Time.deltaTime;	

		}else if(vreme == 0 && Input.GetMouseButtonDown(0)){
			Nastavi();
		}
	}
	
	public void PodesiStatistiku(){
		// Time is floored to whole seconds, so 12.9 s counts as 12.
		Statistics.SetHighScore (poeni, Mathf.FloorToInt (vreme));
		Statistics.AddFruitsCollected (poeni);
		Statistics.AddPlayTime (Mathf.FloorToInt (vreme));
		Statistics.AddGamesPlayed ();
	}
	
	void KreirajBocu(){
		if (!bZaustavi) {
			GameObject _boca = (GameObject) Instantiate (prefBoca);
			
			_boca.transform.position = new Vector3 (pet.transform.position.x, camera.orthographicSize + 15, 0);
		}
	}
	
	IEnumerator KreirajJedanItem(){
		yield return new WaitForSeconds (vremeKreiranjaItema);
		
		// The interval range shrinks as play goes on: at vreme 0 it is min 3.5 and max 6.95, and
		// at vreme 100 it is about 1.37 and 2.33.
		float min = 160 / (vreme +50) + 0.3f;
		float max = 180 / (vreme +30) + 0.95f;
		
		vremeKreiranjaItema = Random.Range (min, max);
		
		// The coroutine reschedules itself even while paused and only skips the spawn, so once
		// started it keeps running for the life of the scene.
		if (!bZaustavi) {
			// The int overload of Random.Range excludes its upper bound, so the column is 0 to 6.
			float offsetX = Random.Range (0, MaxPozItemaX);
			int sprNo = Mathf.FloorToInt(Random.Range (0, itemiSpr.Length));			
			
			KreirajItem ((offsetX - 3) * razmakItemaX, camera.transform.position.y + camera.orthographicSize + 15, itemiSpr [sprNo]);
		}
		
		StartCoroutine (KreirajJedanItem ());
	}
		
	void KreirajRedItema()
	{
		if (!bZaustavi) {
			ItemiPaterni.OdaberiPatern();
			
			//offsetX je int randomly od 0 do 6
			int offsetX = Mathf.FloorToInt(Random.Range (0, MaxPozItemaX));
				
			int sprNo = Mathf.FloorToInt(Random.Range(0, itemiSpr.Length));
		
			// Pattern cells are (column, row). A cell whose shifted column reaches 7 is dropped;
			// for example, offset 4 plus column 4 gives 8, which is skipped. Row y raises the item
			// by y * 1.33 above the spawn line.
			foreach(Vector2 p in ItemiPaterni.pozicije){
				
				if(p.x + offsetX < MaxPozItemaX ){
					KreirajItem((offsetX + p.x-3) * razmakItemaX, camera.orthographicSize + 14 + p.y * razmakItemaX, itemiSpr[sprNo]);
				}
			}			
		}
	}

	public void KreirajItem(float pozX, float pozY, Sprite _spr)
	{
		
		poolItem pi = null;
		
		//med svim itemima koji su u poolu trazi se item koji je neaktivan i ne jednak null.
		foreach(poolItem p in poolItemsList){
			if(!p.IsActive && p.item != null){
				pi = p;
				break;
			}
		}
		
		if (pi == null) {
			GameObject _item = (GameObject) Instantiate (prefItem);
			
			// The name is unique per pool entry, because DeaktivirajItem finds items by name.
			_item.name =  "IT_" + poolItemsList.Count;
			
			pi = new poolItem();
			pi.item = _item;
			
			poolItemsList.Add(pi);
		}
		
		if (pi.item.transform.tag != "item") 
			pi.item.transform.tag = "item";
		
		pi.item.transform.position = new Vector3(pozX, pozY, 0);
		pi.item.transform.GetComponent<Item> ().enabled = true;
		
		pi.item.GetComponent<SpriteRenderer> ().sprite = _spr;
		
		pi.IsActive = true;
		
	}
	
	/// <summary>
	/// An iDropSound of 1 plays the drop sound for faza and needs Audio present. A name that is not
	/// in the pool changes nothing.
	/// </summary>
	public void DeaktivirajItem(string name, int iDropSound, int faza){
		
		if (iDropSound == 1)
			audioC.PlayFruitDrop(faza);
		
		foreach(poolItem p in poolItemsList){
			if(p.item != null && p.item.name == name){
				
				p.IsActive = false;			
				p.item.transform.GetComponent<Item> ().enabled = false;		
				p.item.transform.position = hidePos;			
				break;
			}
		}
	}

	public void Nastavi(){
		// Only the first start hides and destroys the tap hint, starts the item coroutine and
		// drops one item at +4 instead of +15, so that something appears at once.
		if (vreme == 0) {
			TAP_TILT.transform.position = hidePos;
			Destroy(TAP_TILT);
			StartCoroutine (KreirajJedanItem ());
			
			float offsetX = Random.Range (0, MaxPozItemaX);
			int sprNo = Mathf.FloorToInt (Random.Range (0, itemiSpr.Length));			
			
			KreirajItem ((offsetX - 3) * razmakItemaX, camera.transform.position.y + camera.orthographicSize + 4, itemiSpr [sprNo]);
		}
				
		bZaustavi = false;
		
		//vraća se bocu k peta
		//otprilike svakih 30ak sec
		InvokeRepeating("KreirajBocu", 30, 30);
		
		//red itema po paternu svakih 20 sec
		InvokeRepeating("KreirajRedItema", 20, 20);
	}
	
	public void Pauziraj(){
		bZaustavi = true;	
		CancelInvoke("KreirajRedItema");
		CancelInvoke("KreirajBocu");
	}
}
