/*
 * Runs one play session from the saved "level" preference: Start shows the matching level object,
 * sets the countdown and kill target, and starts a 9-second intro camera sequence that then
 * enables the HUD, activates that level's enemies and sets gameStart. Update counts the timer down
 * and, when time runs out or the HP slider reaches zero short of the target, opens a failure menu
 * and freezes time. Enemy scripts call ChkTarget on kills and DecreasePlayerHp on hits, and
 * ChkTarget either triggers respawns or starts the level-complete or game-complete coroutine.
 * Button presses go through BtnAction, which chooses its behavior by which menu object is
 * currently active; Menues slots are used as 0 on pause, 1 on failure, 2 on level completion and 3
 * after level 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class gamecmanager : MonoBehaviour {

	public Text mymsg;
	public GameObject mymsgbox;

	/// <summary>
	/// Incremented only by ChkTarget; compared with targettoKill both for winning and for deciding
	/// whether an expired timer or empty HP counts as a loss.
	/// </summary>
	public int kill_count;
	public Text totalkill;
	public int targettoKill;
	/// <summary>
	/// Seconds left, set per level in Start and reduced by Time.deltaTime in Update, so it stops
	/// while timeScale is 0.
	/// </summary>
	public float timeleft;
	public Text timer;

	public Slider PlayerHP;
	public float StartHP;
	/// <summary>
	/// Starts at StartHP and is copied into the PlayerHP slider on each hit; Update reads the
	/// slider, not this field, to detect death.
	/// </summary>
	public float CurrentHP;

	/// <summary>
	/// Static gate for DecreasePlayerHp: a hit lands only while it is true and every call that gets
	/// past the GameOver check clears it, so enemy scripts set it true before each hit.
	/// </summary>
	public static bool Damaged;
	public GameObject joyStick;
	public GameObject playerblood;
	public GameObject[] levels;
	public GameObject[] PlayerPos;
	public GameObject[] Menues;
	public GameObject HUD;
	public GameObject joystick;
	public GameObject[] Spawn1Enemy;

	public Camera switchcam;
	public GameObject Camera2;
	/// <summary>
	/// Set by CamSwitching so the intro sequence starts at most once per session.
	/// </summary>
	public bool cam = false;

	public AudioClip clickSound;
	public AudioClip PlayerDie;
	public AudioClip animsound;
	public AudioClip EnemyDie;
	public AudioSource Bgmusic;
	public AudioSource Bgmusic2;

	public GameObject ship1;
	public GameObject ship2;

    /// <summary>
    /// Blocks damage and keeps the failure branch in Update from running more than once; pausing
    /// also sets it until Resume.
    /// </summary>
    public bool GameOver;
    public bool gameStart = false;
    public bool soundstart = false;
    
	/// <summary>
	/// Makes the low-time beep play only once per session.
	/// </summary>
	public bool beep = false;
	public AudioClip TimeUpClip;
	public AudioSource BeepClip;

	void Awake (){

		}

	
	/// <summary>
	/// Delays the menu music by 0.1 s; Start only runs this when the "sound" preference is 1, the
	/// value every audio call here checks.
	/// </summary>
	public IEnumerator WaittoPlay(){

		yield return new WaitForSeconds(0.1f);

		Bgmusic.Play ();
		}


	void Start(){

		TappxManagerUnity.instance.loadInterstitial();

		beep = false;

		GameObject.Find("adMob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();



		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);


		if(PlayerPrefs.GetInt ("sound")==1){

		StartCoroutine(WaittoPlay());
			} 

		
		HUD.SetActive(false);
		gameStart = false;
		joyStick.SetActive(false);
		cam = false;
		// Damaged starts true so the first hit is applied.
		Damaged = true;
		GameOver = false;
		ship1.SetActive(false);
        ship2.SetActive(false);

		// CamSwitching sets cam itself, so the reset just above is what lets the intro run.
		CamSwitching();
		CurrentHP = StartHP;
		playerblood.SetActive(false);
		
		
		// Only the entry whose index equals the saved level minus one stays active, e.g. level 3
		// enables levels[2]; a saved level of 0 or beyond the array leaves all of them off.
		for(int i=0;i<levels.Length;i++){
			
			if(i==PlayerPrefs.GetInt("level")-1){
				
				levels[i].SetActive(true);
				
			}else{
				
				levels[i].SetActive(false);
				
				
			}
			
			
			
		}

	// Levels outside 1 to 10 match no branch, leaving timeleft and targettoKill at their inspector
	// values and the kill label unset.
	if(Application.loadedLevel==1){
			if(PlayerPrefs.GetInt("level")==1){
			
			timeleft = 30.0f;
			
				targettoKill=2;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();

			}else if(PlayerPrefs.GetInt("level")==2){

				timeleft = 30.0f;
			
				targettoKill=4;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}else if(PlayerPrefs.GetInt("level")==3){
				timeleft = 35.0f;

				targettoKill=6;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}else if(PlayerPrefs.GetInt("level")==4){
				timeleft = 40.0f;
				
				targettoKill=9;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}else if(PlayerPrefs.GetInt("level")==5){
				timeleft = 50.0f;
				
				targettoKill=12;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}else if(PlayerPrefs.GetInt("level")==6){
				timeleft = 50.0f;
				
				targettoKill=12;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}else if(PlayerPrefs.GetInt("level")==7){
				timeleft = 55.0f;
				
				targettoKill=16;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}else if(PlayerPrefs.GetInt("level")==8){
				timeleft = 75.0f;
				
				targettoKill=20;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}else if(PlayerPrefs.GetInt("level")==9){
				timeleft = 90.0f;
				
				targettoKill=20;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}else if(PlayerPrefs.GetInt("level")==10){
				timeleft = 150.0f;
							
				targettoKill=25;
				totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			}
			
		}
		if(Application.loadedLevel>0){
			mymsg.text = "kill  all  enimies  on  the boat .";			
			// The start message disappears 8 s after the scene begins.
			Destroy(mymsgbox.gameObject,8.0f);			
		}

	}


	void Update () {

		// Nothing below runs until gameStart is set by the intro sequence or by Resume.
		if (gameStart) {

						if (Application.loadedLevel == 0) {
			
			
				// In scene 0, Escape goes back from level selection to menu 0 if that screen is
				// active, and quits otherwise.
				if (Input.GetKeyDown (KeyCode.Escape)) {

					if (GameObject.Find ("LevelSlection")) {

						LoadMenu (0);
						UnLoadMenu (1);

					} else {
						Application.Quit ();

					}
				}

			} else {	

				timeleft -= Time.deltaTime;
				
				// Splits the countdown into minutes and whole seconds, e.g. 75.4 gives 1 and 15,
				// shown as "01:15".
				float minutes = Mathf.Floor(timeleft / 60);
				float seconds = Mathf.Floor(timeleft - minutes * 60);
				
				timer.text = string.Format("{00:00}:{01:00}",minutes,seconds);


				if (timeleft < 11.0f && !beep){
				
				
					beep = true;
					if(PlayerPrefs.GetInt ("sound") == 1){
					BeepClip.Play();
				}
			
				}
				// Running out of time or HP counts as a loss only if the kill target was not
				// reached; GameOver limits this branch to one frame.
				if (timeleft < 0 || PlayerHP.value <= 0) {
					
					if(targettoKill != kill_count  && GameOver == false){
						
						GameOver = true;
						// Zeroing here shows 00:00 instead of a negative time on the frozen
						// screen.
						minutes = 0;
						seconds = 0;
						timer.text = string.Format("{00:00}:{01:00}",minutes,seconds);
						totalkill.text = "00";
						LoadMenu(1);
					BeepClip.Stop();
						
					if(PlayerHP.value <=0 && PlayerPrefs.GetInt ("sound") == 1){
						
						audio.PlayOneShot(PlayerDie);
						
					}
					if(timeleft <=0 && PlayerPrefs.GetInt ("sound") == 1){
					
					audio.PlayOneShot(TimeUpClip);
					
					}
					
					if(PlayerPrefs.GetInt ("sound") == 1){
					Bgmusic2.Stop();
					}
					HUD.SetActive(false);
					joystick.SetActive(false);
					
					// SendMessage needs a receiver for "Zomm" on the object found under that exact
					// name, and Find returns null if it is missing or inactive.
					GameObject.Find("!!!FPS Player").SendMessage("Zomm");

						GameObject.Find("adMob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
						// With timeScale at 0, deltaTime-based movement and every WaitForSeconds
						// coroutine halt until a button sets it back to 1.
						Time.timeScale = 0;
						
					}
					
				}
				
			}
						
	}
				
	}
	/// <summary>
	/// Called once from CamSwitchings after the intro: activates Spawn1Enemy[level - 1], plus ship1
	/// on level 2 and both ships on levels 3 to 10.
	/// </summary>
	public void Enimies(){
		
		if(PlayerPrefs.GetInt("level")==1){
			
			Spawn1Enemy[0].SetActive(true);
			
		} 
		if(PlayerPrefs.GetInt("level")==2){
			Spawn1Enemy[1].SetActive(true);
            ship1.SetActive(true);
		} 
		if(PlayerPrefs.GetInt("level")==3){	
			
			Spawn1Enemy[2].SetActive(true);
            ship1.SetActive(true);
            ship2.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("level")==4){
			Spawn1Enemy[3].SetActive(true);
            ship1.SetActive(true);
            ship2.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level")==5){
			Spawn1Enemy[4].SetActive(true);
            ship1.SetActive(true);
            ship2.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level")==6){
			Spawn1Enemy[5].SetActive(true);
            ship1.SetActive(true);
            ship2.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level")==7){
			Spawn1Enemy[6].SetActive(true);
            ship1.SetActive(true);
            ship2.SetActive(true);
		}

		if(PlayerPrefs.GetInt("level")==8){
			Spawn1Enemy[7].SetActive(true);
            ship1.SetActive(true);
            ship2.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level")==9){
			Spawn1Enemy[8].SetActive(true);
            ship1.SetActive(true);
            ship2.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level")==10){
			Spawn1Enemy[9].SetActive(true);
            ship1.SetActive(true);
            ship2.SetActive(true);
		}

		
	}
	
	private void LoadMenu(int index){
		Menues[index].SetActiveRecursively(true);
		
	}
	private void UnLoadMenu(int index){
		Menues[index].SetActiveRecursively(false);
		
	}

	/// <summary>
	/// Plays the click sound through this object's legacy audio component when sound is enabled.
	/// </summary>
	void click(){

		if(PlayerPrefs.GetInt ("sound") == 1){

		audio.PlayOneShot(clickSound);

		}
		
	}

	/// <summary>
	/// Called once per kill. The kill counts only if an object tagged "Flesh" exists; without one,
	/// kill_count is unchanged but the level checks below still run on the old count.
	/// </summary>
	public void ChkTarget(){
		
		if(GameObject.FindWithTag("Flesh")){
			audio.PlayOneShot(EnemyDie);
			kill_count++;
			totalkill.text = kill_count.ToString() + "/" + targettoKill.ToString();
			
			GameObject.FindWithTag("Flesh").SendMessage("MoveTowardsPlayer");
			
		}

		// Reaching the exact target starts Wait, which opens level complete, or after level 10
		// congo, which opens the game-complete menu. Each kill count below the target that is a
		// multiple of the step sends "Spawn" to the Respawn object. For example, level 4 spawns at
		// 3 and 6 and completes at 9.
		if(PlayerPrefs.GetInt("level")==1){
			
			if(kill_count==2){

				StartCoroutine(Wait());
				
			}
			
		}else if(PlayerPrefs.GetInt("level")==2){
			
			if(kill_count==4){
				
				StartCoroutine(Wait());

			}else if(kill_count < 4 && kill_count %2 == 0 && kill_count > 0){
				
				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}	
			
			
		}else if(PlayerPrefs.GetInt("level")==3){
			
			if(kill_count==6){
				
				StartCoroutine(Wait());

			}else if(kill_count < 6 && kill_count %2 == 0 && kill_count > 0){

				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}
		
			
			
		}else if(PlayerPrefs.GetInt("level")==4){
			
			if(kill_count==9){
				
				StartCoroutine(Wait());

			}else if(kill_count < 9 && kill_count %3 == 0 && kill_count > 0){
				
				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}
		
			
			
		}else if(PlayerPrefs.GetInt("level")==5){
			
			if(kill_count==12){
			
			StartCoroutine(Wait());

			}else if(kill_count < 12 && kill_count %3 == 0 && kill_count > 0){

				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}
		
			
			
		}else if(PlayerPrefs.GetInt("level")==6){
			
			if(kill_count==12){
				
				StartCoroutine(Wait());

			}else if(kill_count < 12 && kill_count %4 == 0 && kill_count > 0){
				
				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}
		
			
			
		}else if(PlayerPrefs.GetInt("level")==7){
			
			if(kill_count==16){
				
				StartCoroutine(Wait());

			}else if(kill_count < 16 && kill_count %4 == 0 && kill_count > 0){
				
				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}
		
			
			
		}else if(PlayerPrefs.GetInt("level")==8){
			
			if(kill_count==20){
				
				StartCoroutine(Wait());

			}else if(kill_count < 20 && kill_count %4 == 0 && kill_count > 0){
				
				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}
		
			
			
		}else if(PlayerPrefs.GetInt("level")==9){
			
			if(kill_count==20){
				
				StartCoroutine(Wait());

			}else if(kill_count < 20 && kill_count %5 == 0 && kill_count > 0){
				
				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}
		
			
			
		}else if(PlayerPrefs.GetInt("level")==10){
			
			if(kill_count==25){
				
				// Level 10 uses congo instead of Wait, so no next level is unlocked and menu 3
				// opens after 3 s.
				StartCoroutine(congo());

			}else if(kill_count < 25 && kill_count %5 == 0 && kill_count > 0){
				
				
				GameObject.FindWithTag("Respawn").SendMessage("Spawn");
				
			}
		
			
			
		}
	}


    /// <summary>
    /// "Pause" works from gameplay; every other name is handled by whichever of the menu objects
    /// "PauseMenu", "GameOver", "LevelComplete" or "GameComp" GameObject.Find currently sees, since
    /// Find skips inactive objects.
    /// </summary>
    public void BtnAction(string name){

		if( name=="Pause"){
			click();
			HUD.SetActive(false);

			GameOver = true;
    	    joystick.SetActive(false);

			if(PlayerPrefs.GetInt ("sound") == 1){
				
				Bgmusic.Stop();
				Bgmusic2.Stop();

			}

			// Time stays frozen until Resume, Replay, Main or Next sets timeScale back to 1.
			Time.timeScale = 0;

			LoadMenu(0);
			gameStart = false;

			TappxManagerUnity.instance.interstitialShow();

		}

		if(GameObject.Find("PauseMenu")){
			
			if(name=="Replay"){
				click();
				Application.LoadLevel("LoadingScene");
				Time.timeScale = 1;
				WaittoShows();
			}else if(name=="Main"){
				click();
				Application.LoadLevel(0);
				Time.timeScale = 1;
			}else if(name=="Resume"){

				TappxManagerUnity.instance.loadInterstitial();

				gameStart = true;

				click();
				if(PlayerPrefs.GetInt ("sound") == 1){

					Bgmusic.Stop();
					Bgmusic2.Play();


				}

				Time.timeScale = 1;
				GameOver = false;
				UnLoadMenu(0);
				HUD.SetActive(true);
				joystick.SetActive(true);
				
			}
		}
		
		// Any press while the failure menu is shown stops gameplay and both music sources before
		// the button is matched.
		if(GameObject.Find("GameOver")){
			
			gameStart = false;

			if(PlayerPrefs.GetInt ("sound") == 1){
				
				Bgmusic.Stop();
				Bgmusic2.Stop();
				

			}
			
			if(name=="Replay"){
				click();
				
				if(PlayerPrefs.GetInt ("sound") == 1){

					Bgmusic.Stop();
					Bgmusic2.Play();


				}

				Application.LoadLevel("LoadingScene");
				Time.timeScale = 1;

				WaittoShows();

			}else if(name=="Main"){
				click();
				Application.LoadLevel(0);
				Time.timeScale = 1;
			}
			
		}
		if(GameObject.Find("LevelComplete")){
			
			gameStart = false;

			if(PlayerPrefs.GetInt ("sound") == 1){
				
				Bgmusic.Stop();
				Bgmusic2.Stop();
				

			}

			if(name=="Next"){
				click();
				Time.timeScale = 1;

				// Raises the saved level before reloading, so the next Start picks the following
				// level's settings and enemies.
				PlayerPrefs.SetInt("level",PlayerPrefs.GetInt("level")+1);
				
				
				Application.LoadLevel("LoadingScene");
				
			}else if(name=="Main"){
				click();
				Application.LoadLevel(0);
				Time.timeScale = 1;
			}
			else if(name=="Replay"){
				click();
				Application.LoadLevel("LoadingScene");
				Time.timeScale = 1;

				WaittoShows();
			}
			
		}

		if(GameObject.Find("GameComp")){

			gameStart = false;

			if(PlayerPrefs.GetInt ("sound") == 1){
				
				Bgmusic.Stop();
				Bgmusic2.Stop();
				
				
			}

			if(name=="Rate"){
				click();
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
				
			}else if(name=="Main"){
				click();
				Application.LoadLevel(0);
				Time.timeScale = 1;
			}
			else if(name=="Replay"){
				click();
				Application.LoadLevel("LoadingScene");
				Time.timeScale = 1;

				WaittoShows();

			}
			
		}

	}

	

	
	/// <summary>
	/// Does nothing once GameOver is set. Otherwise a hit lands only while Damaged is true,
	/// lowering CurrentHP and the slider, e.g. 10 minus 0.05 gives 9.95, and starts the blood
	/// flash. Damaged is cleared after every call that gets past GameOver.
	/// </summary>
	public void DecreasePlayerHp(float amount)
	{
		if (GameOver == true) 
		{
				return;
		}
		else
		{
					if (Damaged)
					{
						CurrentHP -= amount;
						PlayerHP.value = CurrentHP;
						BloodEfctWait();
					}

		}
		



		Damaged = false;
	}

	public void BloodEfctWait(){
		
		StartCoroutine(BloodEffect());
	}


	/// <summary>
	/// Runs in scaled time, so the 2 s delay stretches if time is frozen first. It then shows menu
	/// 2, unlocks the next level and freezes time.
	/// </summary>
	IEnumerator Wait(){


		yield return new WaitForSeconds(2.0F);
		LoadMenu(2);
		HUD.SetActive(false);
		joystick.SetActive(false);
		
		LevelUnlock();
		Time.timeScale = 0;


		if(PlayerPrefs.GetInt ("sound") == 1){
			
			Bgmusic.Stop();
			Bgmusic2.Stop();
			audio.PlayOneShot(TimeUpClip);
			BeepClip.Stop();
		}

		GameObject.Find("adMob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();



		}
	/// <summary>
	/// Flashes the blood overlay twice: 2 s wait, on for 0.5 s, off for 0.9 s, on for 0.8 s, then
	/// off, 4.2 s in all.
	/// </summary>
	IEnumerator  BloodEffect(){

		yield return new WaitForSeconds(2.0F);

         playerblood.SetActive(true);

		 yield return new WaitForSeconds(0.5F);

		 playerblood.SetActive(false);

		 yield return new WaitForSeconds(0.9F);

		 playerblood.SetActive(true);

		 yield return new WaitForSeconds(0.8F);

		 playerblood.SetActive(false);

	}






	/// <summary>
	/// Marks the level after the current one, e.g. finishing level 3 stores "_Level_Comp_4" as 1.
	/// </summary>
	private void LevelUnlock(){

		int level=PlayerPrefs.GetInt("level");
		level=level+1;

		PlayerPrefs.SetInt("_Level_Comp_"+level,1);


		Debug.Log(PlayerPrefs.GetInt("_Level_Comp_"+level));
		
	}


	public void CamSwitching(){

		if(cam==false){
			cam = true;
		StartCoroutine(CamSwitchings());
		}
	}

	/// <summary>
	/// Shows the second camera with the intro sound for 9 s, then restores the HUD, activates
	/// enemies and starts gameplay; the gameplay music starts 3 s after that.
	/// </summary>
	IEnumerator CamSwitchings(){
		
		Camera2.SetActive(true);
		switchcam.enabled = true;

		audio.PlayOneShot(animsound);

		yield return new WaitForSeconds(9.0f);


		cam = true;
		switchcam.enabled = false;
		Camera2.SetActive(false);
			HUD.SetActive(true);
		joyStick.SetActive(true);

		Enimies();

		gameStart = true;


		yield return new WaitForSeconds(3f);

		if(PlayerPrefs.GetInt ("sound") == 1){
		Bgmusic2.Play();

		}
		
		
		
	}

	public void WaittoShows(){
		StartCoroutine(WaittoShow());

		}

	/// <summary>
	/// Shows the HUD and joystick again 2 s after being started.
	/// </summary>
	IEnumerator WaittoShow (){

		yield return new WaitForSeconds(2f);
		HUD.SetActive(true);
		joystick.SetActive(true);
		}

	/// <summary>
	/// Waits 3 s in scaled time, then opens menu 3, hides the HUD and freezes time.
	/// </summary>
	IEnumerator congo()	
	{	
		
		yield return new WaitForSeconds(3.0F);
		
		LoadMenu(3);
		HUD.SetActive(false);
		joystick.SetActive(false);

		if(PlayerPrefs.GetInt ("sound") == 1){
			
			Bgmusic2.Stop();
			
		}
		Time.timeScale=0;
		
	}



}
