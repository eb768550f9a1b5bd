/*
 * Controls the game-scene UI. It finds the score texts, the pause button, the end-score and pause
 * menu animators and the Audio and Ads components by object name, and it gets Igra from the main
 * camera. Each button records itself in btnClicked, fires Prikazi or Sakrij animator triggers and
 * starts WaitPPM for a delayed popup sound. Animation-end events relayed by the two menu event
 * scripts reach MeniScoreUpAnimEnd and MeniScoreDownAnimEnd, so scene loads wait until a menu has
 * finished sliding away.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class Interfejs : MonoBehaviour {
	private Text txtScore;
	private Text txtEndScore;
	private Text txtHighScore;
	private Text txtPGameScore;
	private GameObject btnPause;
	private Animator animMeni;
	private Animator animPauza;
	private Igra igra;
	
	public Sprite imgSoundOn;
	public Sprite imgSoundOff;
	
	public Sprite imgFXOn;
	public Sprite imgFXOff;

	/// <summary>
	/// Holds "restart", "home", "pause" or "play", and is read later by WaitPPM, MeniScoreUpAnimEnd
	/// and UcitajScenu.
	/// </summary>
	private string btnClicked = string.Empty;

	private Audio audioC;
	
	private Ads ADS;
	
	void Start () {
		txtScore = GameObject.Find("txtScore").GetComponent<Text>();
		txtEndScore = GameObject.Find("txtEndScore").GetComponent<Text>();
		txtHighScore = GameObject.Find("txtHighScore").GetComponent<Text>();
		txtPGameScore = GameObject.Find("txtPGameScore").GetComponent<Text>();
		btnPause = GameObject.Find("btnPause");
		
		if (GameObject.Find("MeniEndScore") != null) {
			animMeni = GameObject.Find("MeniEndScore").GetComponent<Animator>();
		}
		
		if (GameObject.Find("MeniPauza") != null) {
			animPauza = GameObject.Find("MeniPauza").GetComponent<Animator>();
		}
		
		if ( GameObject.Find("AUDIO") != null ){
			audioC = GameObject.Find("AUDIO").transform.GetComponent<Audio>();
		}
		
		if (GameObject.Find ("ADS") != null) {
			ADS = GameObject.Find("ADS").transform.GetComponent<Ads>();		
		}
		
		// Igra has to sit on the main camera, since every button handler here goes through it.
		igra = Camera.main.transform.GetComponent<Igra>();
		SetImgSound();
		SetImgFX();
	}

	public void SetScore(int poeni){
		if (txtScore != null) {
			txtScore.text = poeni.ToString ();		
		}
	}
	
	
	public void btnRestartClick(){
		btnClicked = "restart";
		// Clearing the pending opposite trigger first keeps the animator from playing a stale show
		// after this hide.
		animMeni.ResetTrigger("Prikazi");
		animMeni.SetTrigger("Sakrij");
		
		StartCoroutine(WaitPPM());
		
		if ( audioC != null ){
			audioC.PlayBtnClick();
		}

	}

	public void btnHomeClick(){
		btnClicked = "home";
		animMeni.ResetTrigger("Prikazi");
		animMeni.SetTrigger("Sakrij");
		StartCoroutine(WaitPPM());
		
		if ( audioC != null ){
			audioC.PlayBtnClick();
		}
	}
	
	public void btnPauseClick(){

		// This acts only while the game runs, so a second press or Escape while paused does
		// nothing.
		if(!igra.bZaustavi){
				
			txtPGameScore.text = igra.poeni.ToString ();
		
			btnClicked = "pause";
			animPauza.ResetTrigger("Sakrij");
			animPauza.SetTrigger("Prikazi");
		
			//audio za pause se puste ukoliko postoji taj objekt
			//drugim rijecima ukoliko se prazan gameobjekt koji
			//je odgovoran za zvuk nalazi u sceni
		
		if ( audioC != null && !igra.bZaustavi){
			StartCoroutine(WaitPPM());

		}
		
		if ( audioC != null ){
			audioC.PlayBtnClick();
		}
		// The score is copied to the pause text before Pauziraj stops spawning.
		igra.Pauziraj();
		}
	}

	public void btnSoundClick(){
		
		if ( audioC != null ){
			audioC.SoundEnabled = !audioC.SoundEnabled;
			
			if (GameObject.Find("btnSound") != null) {
				Image img = GameObject.Find("btnSound").transform.GetComponent<Image>();	
				img.sprite = audioC.SoundEnabled ? imgSoundOn : imgSoundOff;
			}
			
			audioC.PlayBtnClick();
		}
	}
	
	void SetImgSound(){
		if ( audioC != null ){
			if (GameObject.Find("btnSound") != null) {
				Image img = GameObject.Find("btnSound").transform.GetComponent<Image>();	
				img.sprite = audioC.SoundEnabled ? imgSoundOn : imgSoundOff;
			}
		}
	}
	
	public void btnFXClick(){
		
		if ( audioC != null ){
			audioC.FXEnabled = !audioC.FXEnabled;
			
			if (GameObject.Find("btnFX") != null) {
				Image img = GameObject.Find("btnFX").transform.GetComponent<Image>();	
				img.sprite = audioC.FXEnabled ? imgFXOn : imgFXOff;
			}
			
			audioC.PlayBtnClick();
		}
	}
	
	void SetImgFX(){
		if ( audioC != null ){
			if (GameObject.Find("btnFX") != null) {
				Image img = GameObject.Find("btnFX").transform.GetComponent<Image>();	
				img.sprite = audioC.FXEnabled ? imgFXOn : imgFXOff;
			}
		}
	}
	
	public void btnPlayClick(){
		btnClicked = "play";
		animPauza.ResetTrigger("Prikazi");
		animPauza.SetTrigger("Sakrij");
		// With vreme above 0, Nastavi only clears the pause flag and restarts the timed row and
		// bottle spawns.
		igra.Nastavi();
		// Re-enables the button that MeniScoreDownAnimEnd disabled when the menu came down.
		btnPause.GetComponent<Button>().interactable = true;
		StartCoroutine(WaitPPM());
		
		if ( audioC != null ){
			audioC.PlayBtnClick();
		}
	}

	public void btnHome2Click(){
		btnClicked = "home";	
		animPauza.ResetTrigger("Prikazi");
		animPauza.SetTrigger("Sakrij");
		
		StartCoroutine(WaitPPM());
		
		if ( audioC != null ){
			audioC.PlayBtnClick();
		}
	}

	IEnumerator WaitPPM() {
		yield return new WaitForSeconds(.15f);
		if ( audioC != null ){
			// Only "pause" plays the show sound; every other button plays the hide sound.
			if (btnClicked == "pause") {
				audioC.PlayShowPopup();
			} else {
				audioC.PlayHidePopup();
			}
		}
	}
	
	public void PrikaziMeniKraj(int gameScore, float pauza){
		// The high score is read from Igra when this is called, before the delay.
		StartCoroutine (WaitPrikaziMeniKraj (gameScore, igra.highScore , pauza));
	}

	IEnumerator WaitPrikaziMeniKraj(int gameScore, int highScore, float pauza){
		yield return new WaitForSeconds(pauza);
		
		btnPause.SetActive(false);
		
		txtEndScore.text = gameScore.ToString ();
		txtHighScore.text = highScore.ToString ();
		
		ZenvirixCMS.Instance.ShowInterstitial(1);
		
		if (animMeni != null) {
			animMeni.SetTrigger("Prikazi");
		}
		
		if ( audioC != null ){
			audioC.PlayGameOver();
			
			// Igra.highScore was loaded at round start, so a larger stored value now means this
			// round set a record; the fanfare follows 1.2 s later.
			if ( igra.highScore < Statistics.GetHighScore() ){
				StartCoroutine(WaitHighScore());
			}
		}
	}

	IEnumerator WaitHighScore() {
		yield return new WaitForSeconds(1.2f);
		audioC.PlayNewHighScore();
	}
	
	/// <summary>
	/// Runs when a menu finishes coming down and locks the pause button while the menu covers the
	/// game.
	/// </summary>
	public void MeniScoreDownAnimEnd(){
		btnPause.GetComponent<Button>().interactable = false;
	}
	
	public void MeniScoreUpAnimEnd() {
		if ( igra.bKraj ) {
			// At game end the scene loads at once unless an enabled Ads component reports that it
			// showed an ad. The || order means PrikaziRekalmu is never called when ADS is missing
			// or disabled.
			if ( ADS == null || !ADS.enabled || !ADS.PrikaziRekalmu() ) {
				UcitajScenu ();
			}
		} else if ( btnClicked == "home" ) {
			UcitajScenu ();
		}
	}
	
	public void UcitajScenu(){
		// Any other value, such as "pause" or "play", loads nothing.
		switch (btnClicked)
		{
			case "restart":
				//ucitava se igra
				int rand = Mathf.CeilToInt(Random.Range(0, 10));
				
				if (rand > 5) {
					Application.LoadLevel("igra1");
				} else {
					Application.LoadLevel("igra1");
				}
				
				break;
			case "home":
				//ucitava se pocetni meni
				Application.LoadLevel("meni");
				break;
		}
	}
	void Update () {
		if (   Input.GetKeyDown(KeyCode.Escape) )
		{
			// Escape acts like the pause button and is ignored while the game is already paused.
			btnPauseClick();		
		}
	}
}
