/*
 * Drives the title screen. Start applies the saved sound setting and localizes the tap prompt,
 * then starts two coroutines: one pulses the prompt's alpha, and one spawns a random planet prefab
 * under the canvas every three seconds, with each planet destroyed ten seconds later. Both loops
 * share the isRunningFadeInOut flag, which the scene-change methods clear before loading Play,
 * Settings or Credits. The sound toggle flips the persisted setting and swaps the button sprite to
 * match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainScene : MonoBehaviour
{
    public Text tapToPlayText;
    public GameObject soundObject;
    public GameObject planet1Small;
    public GameObject planet2Small;
    public GameObject planet3Small;
    public GameObject planet4Small;
    public GameObject planet1Normal;
    public GameObject planet2Normal;
    public GameObject planet3Normal;
    public GameObject planet4Normal;
    public GameObject planet1Big;
    public GameObject planet2Big;
    public GameObject planet3Big;
    public GameObject planet4Big;


    public Sprite soundOn;
    public Sprite soundOff;


    GameObject gameObjectAux;
    int countFire;

    bool isRunningFadeInOut;
    Lang langTranslator;

    /// <summary>
    /// Twelve planet prefabs in small, normal and big sizes; each spawn picks one uniformly.
    /// </summary>
    GameObject[] arrayPlanets;
    
    MathHelper mathHelper;

    // Use this for initialization
    void Start()
    {
        if (SaveStateHelper.Instance.getStateSound()) {
            MusicManager.instance.PlayBackground ();
            soundObject.GetComponent<Image> ().sprite = soundOn;
        } else {
            MusicManager.instance.StopBackground ();
            soundObject.GetComponent<Image> ().sprite = soundOff;
        }
        arrayPlanets = new GameObject[] {planet1Small, planet2Small, planet3Small, planet4Small, planet1Normal,
            planet2Normal, planet3Normal, planet4Normal, planet1Big, planet2Big, planet3Big, planet4Big};


        mathHelper = new MathHelper();
		
		langTranslator = new Lang();
        gameObjectAux = GameObject.FindGameObjectWithTag(Constants.TAP_TEXT_TAG);
		gameObjectAux.GetComponent<Text>().text = langTranslator.getString("main_level_tap_text");
      
        // Set before both coroutines start, because each while loop tests it first and would
        // otherwise exit without running.
        isRunningFadeInOut = true;
        FadeInOut();
        addAlwaysObstacles();
    }


    public void startGame()
    {
        isRunningFadeInOut = false;
        SceneManager.LoadScene("Play");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void startSettings()
    {
        isRunningFadeInOut = false;
        SceneManager.LoadScene("Settings");
    }
    public void startCredits()
    {
        isRunningFadeInOut = false;
        SceneManager.LoadScene("Credits");
    }
    void FadeInOut()
    {
        StartCoroutine(OnFadeInOut());
    }
    
    /// <summary>
    /// Each pass fades the prompt out over 1 s, restores it in 0.1 s and holds for 0.5 s, so one
    /// cycle lasts 1.5 s.
    /// </summary>
    IEnumerator OnFadeInOut()
    {
        while (isRunningFadeInOut)
        {
            tapToPlayText.CrossFadeAlpha(0.0f, 1.0f, false);
            yield return new WaitForSeconds(1);
            tapToPlayText.CrossFadeAlpha(1.0f, 0.1f, false);
            yield return new WaitForSeconds(0.5f);
        }
    }


    void addAlwaysObstacles()
    {
        StartCoroutine(OnAddAlwaysObstacles());
    }

    IEnumerator OnAddAlwaysObstacles()
    {

        while (isRunningFadeInOut)
        {

            // With the 720x1200 canvas values and offsets of 360 and 800, x falls in [360, 1080]
            // and y is 2000.
            newRandomObstacle(mathHelper.getRandomRectTransformPositionObstacle(new Vector3
                (Constants.DEFAULT_CANVAS_X, Constants.DEFAULT_CANVAS_Y, 0), 360f, 800f));

            yield return new WaitForSeconds(3);
        }

    }

    void newRandomObstacle(
        Vector3 positionObstacle)
    {
        GameObject clone = Instantiate(mathHelper.randomListInterval(arrayPlanets),
       positionObstacle,
        Quaternion.identity);

        // With worldPositionStays false, the clone becomes a UI child of the Canvas-tagged object;
        // its RectTransform position is then set again so it lands on the computed point.
        clone.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform, false);

        clone.GetComponent<RectTransform>().position = positionObstacle;
        destroyObstacleGenerated(clone);
    }
   

    void destroyObstacleGenerated(GameObject clone)
    {
        StartCoroutine(OnDestroyObstacleGenerated(clone));
    }

    /// <summary>
    /// Each clone has its own timer, so every planet is removed ten seconds after it spawns,
    /// independent of the spawn loop.
    /// </summary>
    IEnumerator OnDestroyObstacleGenerated(GameObject clone)
    {

        yield return new WaitForSeconds(10);
        Destroy(clone);
    }

    /// <summary>
    /// PlayBackground checks the saved flag itself, so the flag must be set to true before the
    /// call, or the music would not start.
    /// </summary>
    public void changeStateSound()
    {
        if (SaveStateHelper.Instance.getStateSound())
        {
            SaveStateHelper.Instance.setStateSound(false);
            MusicManager.instance.StopBackground();
            soundObject.GetComponent<Image>().sprite = soundOff;
           
        }
        else
        {
            SaveStateHelper.Instance.setStateSound(true);
            MusicManager.instance.PlayBackground();
            soundObject.GetComponent<Image>().sprite = soundOn;
           

        }
    }
    public void openDorrira()
    {
        Application.OpenURL("https://dorrira.com/");
    }
}
