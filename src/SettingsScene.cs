/*
 * Settings screen: on start it resumes the background music and shows the vibration icon that
 * matches the saved flag. changeStateVibration flips the saved flag and swaps the icon. Escape or
 * goMain loads Main.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsScene : MonoBehaviour {

    public GameObject vibrationObject;
    public Sprite vibrationOn;
    public Sprite vibrationOff;

    void Start()
    {
        MusicManager.instance.PlayBackground();
        if (SaveStateHelper.Instance.getStateVibration())
        {
            vibrationObject.GetComponent<Image>().sprite = vibrationOn;
        }
        else
        {
            vibrationObject.GetComponent<Image>().sprite = vibrationOff;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            goMain();
        }
    }

    /// <summary>
    /// The stored flag and the icon change together, so the icon keeps showing what
    /// getStateVibration returns; vibrationOn and vibrationOff must be assigned, or the Image gets
    /// a null sprite.
    /// </summary>
    public void changeStateVibration()
    {
        if (SaveStateHelper.Instance.getStateVibration())
        {
            SaveStateHelper.Instance.setStateVibration(false);
            vibrationObject.GetComponent<Image>().sprite = vibrationOff;
        }
        else
        {
            SaveStateHelper.Instance.setStateVibration(true);
            vibrationObject.GetComponent<Image>().sprite = vibrationOn;
        }
    }

    public void goMain()
    {
        SceneManager.LoadScene("Main");
    }
}
