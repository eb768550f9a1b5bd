using UnityEngine;

/// <summary>
/// Eases the camera's Y toward the player each frame and shifts every "background" object by an
/// amount scaled by its sorting order, giving a parallax effect.
/// </summary>
public class CameraMovement : MonoBehaviour {

	public float cameraSpeed = 3;
	
	//goore-dole pokret kamere
	private float CameraStartPosY;
	
	private float posY;
	private Transform pet;
	
	// nizu se nalaz svi objekti iz scene sa TAGom background
	private GameObject[] bgParalax;
	
	// u nizu se nalaze koordinate svakog od background objekata
	private Vector3[] bgParalaxStartPos;
	
	void Awake()
	{
		// Doubles game speed for the scene; GlavniMeni.Start sets it back to 1 in the menu.
		Time.timeScale = 2;
	}
	
	// Use this for initialization
	void Start () {
		
		//u pet varijablu se sprema transform peta
		pet = GameObject.FindGameObjectWithTag("Player").transform;
		
		SetBgParallaxing();
	}
	
	// Update is called once per frame
	void Update () {
		/*
		 * minimalna pozicija kamere na Y osi mora biti 2 + orrto velicina kamere
		 * u suprotnom prikazat ce se pozadina iza pozadinskog objekta
		 * */
		
		if (pet.position.y > (2 + camera.orthographicSize)){
			
			// Exponential ease toward two units below the player; the step fraction is deltaTime *
			// cameraSpeed, so above about 0.33 s per frame at speed 3 the camera overshoots.
			posY = transform.position.y + (Time.deltaTime * cameraSpeed) * ((pet.position.y - 2) - transform.position.y);	
			transform.position = new Vector3(transform.position.x, posY, transform.position.z);
		}else{
			
			// Below the threshold the camera eases back to Y equal to orthographicSize, which
			// keeps the bottom edge of the view at zero.
			posY = transform.position.y + (Time.deltaTime * cameraSpeed) * (camera.orthographicSize - transform.position.y);	
			transform.position = new Vector3(transform.position.x, posY, transform.position.z);
		}
		
		//funkcija za dole-gore pomicanje pozadine
		BgParallaxing();
		
	}
	
	/// <summary>
	/// Called from Start, so BgParallaxing's arrays are set before the first Update.
	/// </summary>
	void SetBgParallaxing()
	{	
		//u niz bgParalax se spremaju svi objektu sa tagom background
		bgParalax = GameObject.FindGameObjectsWithTag("background");
		
		bgParalaxStartPos = new Vector3[bgParalax.Length];
		
		//u polje bgParalaxStartPos upisuju se koordinate background objekata
		for (int i = 0; i < bgParalax.Length; i++){
			bgParalaxStartPos[i] = bgParalax[i].transform.position;
			
		}
		
		//u varijablu CameraStartPosY se upisuje trenutna pozicija kamere na Y osi
		CameraStartPosY = transform.position.y;
	}
	
	/// <summary>
	/// Shift = camera travel * sortingOrder / 20, so order 10 moves half the camera's distance and
	/// order 20 stays fixed on screen.
	/// </summary>
	void BgParallaxing() 
	{
		float yPos = 0;
		for (int i = 0; i < bgParalax.Length; i++){
					
			//u varijablu posBg se sprema sortingOrder renderera koji
			//predstavlja u kojem sloju se trenutno nalazi objekt
			float posBg = bgParalax[i].renderer.sortingOrder;
			
			//u varijablu yPos se upisuje pozicija za background za svaki sloj
			yPos = bgParalaxStartPos[i].y - (transform.position.y - CameraStartPosY) * (posBg/20);
			
			/*
			 gdje je yPos izracunata pozicija, bgParalaxStartPos[i].x je stara pozicija x osi
			 bgParalaxStartPos[i].z je stara pozicija z osi
			 */
			bgParalax[i].transform.position = new Vector3(bgParalaxStartPos[i].x, yPos, bgParalaxStartPos[i].z);
		}
		
	}
}
