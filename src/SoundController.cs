/*
 * Keeps the music and sound toggles in step with the saved "sound" setting, turns it on by default
 * at first launch, and plays or stops music to match.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundController : MonoBehaviour {
	public Toggle music;
	public AudioSource Musix;
	
	public Toggle sound;
	public AudioSource btnSound;
	
	void Awake()
	{
		// GetInt returns 0 for a missing key, so the default of 1 is written once.
		if(PlayerPrefs.GetInt("sound_first")==0)
		{
			PlayerPrefs.SetInt("sound",1);
			PlayerPrefs.SetInt("sound_first", 1);
		}
		CheckSoundToggle();
		if(PlayerPrefs.GetInt("sound")==1)
		{
			// The toggles are set only in scene 0.
			if(Application.loadedLevel==0)
			{
				music.isOn=true;
			}
			Musix.Play();
		}
		else
		{      
			if(Application.loadedLevel==0)
			{
				music.isOn=false;
			}
			Musix.Stop();
		}
		
	}

	private void CheckSoundToggle()
	{
		
		if(PlayerPrefs.GetInt("sound")==1)
		{	
			if(Application.loadedLevel==0)
			{
				sound.isOn=true;
			}
		}
		else 
		{
			if(Application.loadedLevel==0)
			{
				sound.isOn=false;
			}
		}
	}


	
	/// <summary>
	/// Reads only the sound toggle, and music follows it.
	/// </summary>
	public void ToggleSound()
	{
		if (sound.isOn) 
		{
			PlayerPrefs.SetInt("sound", 1);
			Musix.Play();
		}
		else
		{
			PlayerPrefs.SetInt("sound",0);
			Musix.Stop();
		}
	}
	
}
