/*
 * Runs the main menu. On start it asks the adMob object for a banner and an interstitial,
 * initializes Unity Ads, loads a Tappx interstitial and shows an ad if one is ready. Buttons route
 * through BtnController by name, and Escape quits.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject levelSelection;
	public AudioSource BtnClick;
	// Use this for initialization
	void Start ()
	{
		GameObject.Find ("adMob").GetComponent<GoogleMobileAdsDemoScript> ().RequestBanner();
		GameObject.Find ("adMob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial();
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		TappxManagerUnity.instance.loadInterstitial ();
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		// Time scale carries over between scenes in Unity, so it is reset to 1 here.
		Time.timeScale=1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	public void BtnController(string name)
	{
		if(name=="play")
		{	
			click();		
			levelSelection.SetActive(true);
			mainMenu.SetActive(false);
			TappxManagerUnity.instance.interstitialShow ();
		}
		else if(name=="More")
		{
			click();
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		else if(name=="Rate")
		{
			click();
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
		}

	}

	void click(){
		// The click plays only when the saved sound setting is 1, the value SoundController
		// writes.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			BtnClick.Play();
		}
	}
}
