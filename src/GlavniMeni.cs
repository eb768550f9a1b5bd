/*
 * Drives the main menu scene. On the first load it redirects to the splash scene, fills the stats
 * texts from Statistics and subscribes to BtnClick's static click event. Clicks are dispatched by
 * the button object's name: they start the game scene, toggle sound or effects on the Audio
 * component found under "AUDIO", or slide the stats panel with animator triggers. Each click then
 * plays the click sound when Audio exists, and the sound icons are refreshed from Audio's flags
 * after every toggle.
 */
using UnityEngine;

public class GlavniMeni : MonoBehaviour {

	private Audio audioC;
	/// <summary>
	/// Static, so it survives scene loads: the first menu or game scene to wake sets it and loads
	/// the splash scene, and every later load skips that redirect.
	/// </summary>
	public static bool bSplash = false;

	private Animator meniStatsAnim;

	void Awake(){

		if (!ZenvirixCMS.startInterstitialShow)
		{
			ZenvirixCMS.Instance.ShowStartInterstitial(3);
			ZenvirixCMS.startInterstitialShow = true;
		}
		ZenvirixCMS.Instance.ShowBanner(2);

		if (!bSplash) {
			bSplash = true;
			Application.LoadLevel("splashScreen");
		}
	}

	// Use this for initialization
	void Start () {
		// Time.timeScale carries over between scenes and the camera script sets it to 2, so the
		// menu restores normal speed here.
		Time.timeScale = 1;

		PodesiMeniStats ();

		// Subscribed once in Start and removed in OnDestroy, so a menu that is left does not stay
		// on the static event.
		BtnClick.OnBtnClick += new BtnClick.OnBtnClickEventHandler (EvtOnBtnClick);

		if (GameObject.Find ("AUDIO") != null) {
			audioC = GameObject.Find ("AUDIO").transform.GetComponent<Audio>();
			PodesiSoundDugme();
		}

		if (GameObject.Find("MENI_stats") != null) {
			meniStatsAnim = GameObject.Find("MENI_stats").transform.GetComponent<Animator>();
		}
	}
	
	void OnDestroy () {
		BtnClick.OnBtnClick -= new BtnClick.OnBtnClickEventHandler (EvtOnBtnClick);
	}
	
	void EvtOnBtnClick(GameObject _button){

		switch (_button.transform.name) {
			case "btnPlay":
				// Unsubscribed before the game scene loads so this handler is not raised while the
				// menu is torn down; the later removal in OnDestroy then finds no handler and does
				// nothing.
				BtnClick.OnBtnClick -= new BtnClick.OnBtnClickEventHandler (EvtOnBtnClick);
				
				
				int rand = Mathf.CeilToInt(Random.Range(0, 10));
				
				if (rand > 5) {
					Application.LoadLevel("igra1");
				} else {
					Application.LoadLevel("igra1");
				}
				break;
			case "btnSound":
				if (audioC != null) {
					audioC.SoundEnabled = !audioC.SoundEnabled;
					
					PodesiSoundDugme();
				}
				break;
			case "btnFX":
				if (audioC != null) {
					audioC.FXEnabled = !audioC.FXEnabled;
					
					PodesiSoundDugme();
				}
				break;
			case "btnStat":
				// meniStatsAnim is assigned only when a "MENI_stats" object exists; BtnClick.bMeni
				// is true while the stats panel is down and false after it closes.
				meniStatsAnim.SetTrigger("tStatsDown");
				BtnClick.bMeni = true;
				break;
			case "btnStatClose":
				meniStatsAnim.SetTrigger("tStatsUp");
				BtnClick.bMeni = false;
				break;
		}
		
		if (audioC != null) {
			audioC.PlayBtnClick();		
		}
	}

	/// <summary>
	/// Needs audioC set, and is called only after that check. Each icon is found by name and
	/// skipped if missing; "On" icons mirror the flag and "Off" icons its inverse, so one icon of
	/// each pair shows.
	/// </summary>
	void PodesiSoundDugme(){
		if (GameObject.Find("imgSoundOn") != null) {
			GameObject.Find("imgSoundOn").transform.GetComponent<SpriteRenderer>().enabled = audioC.SoundEnabled;
		}

		if (GameObject.Find("imgSoundOff") != null) {
			GameObject.Find("imgSoundOff").transform.GetComponent<SpriteRenderer>().enabled = !audioC.SoundEnabled;
		}

		if (GameObject.Find("imgFXOn") != null) {
			GameObject.Find("imgFXOn").transform.GetComponent<SpriteRenderer>().enabled = audioC.FXEnabled;
		}
		
		if (GameObject.Find("imgFXOff") != null) {
			GameObject.Find("imgFXOff").transform.GetComponent<SpriteRenderer>().enabled = !audioC.FXEnabled;
		}
	}

	/// <summary>
	/// Each named text object must exist in the scene, because GameObject.Find returns null for a
	/// missing one and the following GetComponent call would then throw.
	/// </summary>
	void PodesiMeniStats(){
		TextMesh txtPlayTime = GameObject.Find("txtPlayTime").transform.GetComponent<TextMesh>();
		TextMesh txtFruitsCollected = GameObject.Find("txtFruitsCollected").transform.GetComponent<TextMesh>();
		TextMesh txtGamesPlayed = GameObject.Find("txtGamesPlayed").transform.GetComponent<TextMesh>();
		TextMesh txtHS = GameObject.Find("txtHS").transform.GetComponent<TextMesh>();
		TextMesh txtHSPlayTime = GameObject.Find("txtHSPlayTime").transform.GetComponent<TextMesh>();
		TextMesh txtHSDate = GameObject.Find("txtHSDate").transform.GetComponent<TextMesh>();

		txtPlayTime.text = Statistics.GetFormatedTimePlayed ();
		txtFruitsCollected.text = Statistics.GetFruitsCollected ().ToString();
		txtGamesPlayed.text = Statistics.GetGamesPlayed ().ToString();
		txtHS.text = Statistics.GetHighScore().ToString();
		txtHSPlayTime.text = Statistics.GetFormatedLongestTimePlayed ();
		txtHSDate.text = Statistics.GetFormatedHighScoreDate ();
	}

	// Update is called once per frame
	void Update () {
		//izlaz iz aplikacije tastorom escape
		if (   Input.GetKeyDown(KeyCode.Escape) )
		{
			// Escape quits the application from the menu.
			Application.Quit();		
		}
	}
}
