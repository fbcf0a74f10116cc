/*
 * Lazily creates a single shared instance that wraps PlayerPrefs for the last score, the best
 * score and the sound and vibration settings. A missing key reads as 0 or false. Each setter saves
 * right away.
 */
using UnityEngine;

public class SaveStateHelper
{
	private const string MODE_SOUND_TAG = "Mode_sound_settings";
	private const string MODE_VIBRATION_TAG = "Mode_vibration_settings";
	private const string BEST_SCORE_TAG = "Best_score";
	private const string LAST_SCORE_TAG = "Last_score";
	
	protected SaveStateHelper() { }

	public static SaveStateHelper Instance{
		get {
			if (instance == null) {
				instance = new SaveStateHelper();
			}
			return instance;
		}
	}
	
	public int getLastScore(){
		if (PlayerPrefs.HasKey(LAST_SCORE_TAG)){
			return PlayerPrefs.GetInt(LAST_SCORE_TAG);
		}
		else{
			return 0;
		}
	}
	
	public void setLastScore(int score){
		// The best score is replaced only when the new score is strictly higher, so a new record
		// is stored as both the last score and the best score.
		if(score > getBestScore()){
			setBestScore(score);
		}
		
		PlayerPrefs.SetInt(LAST_SCORE_TAG, score);
		PlayerPrefs.Save();
	}

	public int getBestScore(){
		if (PlayerPrefs.HasKey(BEST_SCORE_TAG)){
			return PlayerPrefs.GetInt(BEST_SCORE_TAG);
		}
		else{
			return 0;
		}
	}

	public void setBestScore(int best){
		PlayerPrefs.SetInt(BEST_SCORE_TAG, best);
		PlayerPrefs.Save();
	}

	public void deleteAllData(){
		// This removes every key, settings included, and does not call Save.
		PlayerPrefs.DeleteAll();
	}

    public bool getStateSound()
    {
        if (PlayerPrefs.HasKey(MODE_SOUND_TAG))
        {
			// Any stored value other than 1 reads as false.
			return PlayerPrefs.GetInt(MODE_SOUND_TAG) == 1 ? true : false;
        }

		return false;
	}
    
	public void setStateSound(bool state)
	{
		if(state)
		{
    			PlayerPrefs.SetInt(MODE_SOUND_TAG, 1);
		}
		else
		{
    			PlayerPrefs.SetInt(MODE_SOUND_TAG, 0);
		}
		PlayerPrefs.Save();
	} 

    	public bool getStateVibration()
    	{
        	if (PlayerPrefs.HasKey(MODE_VIBRATION_TAG))
        	{
			// As with sound, any value other than 1 reads as false.
			return PlayerPrefs.GetInt(MODE_VIBRATION_TAG) == 1 ? true : false;
        	}

		return false;
   	 } 
    
	public void setStateVibration(bool state)
	{
		if(state)
		{
    			PlayerPrefs.SetInt(MODE_VIBRATION_TAG, 1);
		}
		else
		{
    			PlayerPrefs.SetInt(MODE_VIBRATION_TAG, 0);
		}

		PlayerPrefs.Save();
	} 
	
	private static SaveStateHelper instance = null;
}
