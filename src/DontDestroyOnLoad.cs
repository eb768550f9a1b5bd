/*
 * Shows a loading screen after delay seconds and loads the "meni" scene delay seconds later, while
 * Update eases the bar's Image fill toward fillAmount.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DontDestroyOnLoad : MonoBehaviour {
	
	public GameObject loadingBar;
    private float fillAmount;
	public GameObject loadingPanel;
	public float delay = 3f;
	
	void Awake (){
		loadingBar.SetActive (false);
		loadingPanel.SetActive (false);
	}

    IEnumerator Start()
    {
		yield return new WaitForSeconds (delay);
		loadingBar.SetActive(true);
		loadingPanel.SetActive (true);
        fillAmount = 1;
        StartCoroutine(LoadingFilling());
    }

    IEnumerator LoadingFilling()
    {
		yield return new WaitForSeconds(delay);
        Application.LoadLevel("meni");
    }
    void Update()
    {
        // A Lerp factor of 0.03 per frame closes 3% of the remaining gap each frame, so the bar
        // creeps toward 1 and never snaps.
        loadingBar.GetComponent<Image>().fillAmount = Mathf.Lerp(loadingBar.GetComponent<Image>().fillAmount, fillAmount, 0.03f);
    }
}
