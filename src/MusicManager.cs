/*
 * Keeps a single looping background-music player alive across scene loads. A duplicate created by
 * a later scene destroys itself in Awake, and playback starts only when the saved sound setting
 * allows it.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	//In game sound
	bool isRunningSound;
	//Singleton Instance
	private static MusicManager _instance;
	private float volSound = 1.0f;
	public static MusicManager instance 
	{
		get 
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(MusicManager)) as MusicManager;
				//Make it persistent
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			if(this != _instance)
				Destroy(this.gameObject);
		}
	}

	public void PlayBackground()
	{
			// isRunningSound prevents each scene's Start from restarting the track from the
			// beginning.
			if (!isRunningSound && SaveStateHelper.Instance.getStateSound()) {
				GetComponent<AudioSource> ().loop = true;
				GetComponent<AudioSource> ().Play ();
				isRunningSound = true;
			}
	}

	public void StopBackground()
	{
		GetComponent<AudioSource> ().loop = false;
		GetComponent<AudioSource> ().Stop();
		isRunningSound = false;
	}
}
