using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class CreditsScene : MonoBehaviour {

    Lang langTranslator;
    // Use this for initialization
    void Start()
    {
        // PlayBackground does nothing if music is off or already playing, so returning here does
        // not restart it.
        MusicManager.instance.PlayBackground();
    }

    // Update is called once per frame
    void Update()
    {
        // The Android back button arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            goMain();
        }
    }

    public void goMain()
    {
        SceneManager.LoadScene("Main");
    }
}
