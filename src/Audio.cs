using UnityEngine;

/// <summary>
/// Music and sound effects with their two switches, kept in PlayerPrefs so that they hold in every
/// scene and the next run.
/// </summary>
public class Audio : MonoBehaviour {

	public AudioClip btnClick;
	public AudioClip[] fruitDrop;
	public AudioClip showPopup;
	public AudioClip hidePopup;
	public AudioClip gameOver;
	public AudioClip newHighScore;

	//muzika svira na izvoru objekta, efekti na drugom, pa ih utisana muzika ne utisa
	private AudioSource muzika;
	private AudioSource efekti;

	public bool SoundEnabled
	{
		get { return PlayerPrefs.GetInt("SoundEnabled", 1) == 1; }
		set {
			PlayerPrefs.SetInt("SoundEnabled", value ? 1 : 0);
			muzika.mute = !value;
		}
	}

	public bool FXEnabled
	{
		get { return PlayerPrefs.GetInt("FXEnabled", 1) == 1; }
		set { PlayerPrefs.SetInt("FXEnabled", value ? 1 : 0); }
	}

	void Start () {
		muzika = GetComponent<AudioSource>();
		efekti = gameObject.AddComponent<AudioSource>();
		muzika.loop = true;
		muzika.mute = !SoundEnabled;
		muzika.Play();
	}

	void Pusti(AudioClip clip){
		if (FXEnabled) {
			efekti.PlayOneShot(clip);
		}
	}

	public void PlayBtnClick(){
		Pusti(btnClick);
	}

	public void PlayFruitDrop(int faza){
		Pusti(fruitDrop[faza]);
	}

	public void PlayShowPopup(){
		Pusti(showPopup);
	}

	public void PlayHidePopup(){
		Pusti(hidePopup);
	}

	public void PlayGameOver(){
		Pusti(gameOver);
	}

	public void PlayNewHighScore(){
		Pusti(newHighScore);
	}
}
