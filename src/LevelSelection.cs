using UnityEngine;

public class LevelSelection : MonoBehaviour {

	// Level 1 is always open. Level N opens once LevelUnlock has stored "_Level_Comp_N" as 1.
	public void SelectLevel(int level)
	{
		if(level==1 || PlayerPrefs.GetInt("_Level_Comp_"+level)==1)
		{
			PlayerPrefs.SetInt("level",level);
			Application.LoadLevel("LoadingScene");
		}
	}
}
