/*
 * Fills in the game-over screen on Start. It finds the UI text objects by tag and writes the
 * translated title, the last score and the best score from SaveStateHelper. restartScene loads
 * Play again, and goMain returns to Main; Escape also calls goMain. FindGameObjectWithTag must
 * find each tagged object, or setting its text fails.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RetryScene : MonoBehaviour
{
	private const string GAME_OVER_TAG = "GameOver";
	private const string RETRY_BACKGROUND_TAG = "RetryBackground";
	private const string RETRY_GROUND_TAG = "RetryGround";
	private const string LABEL_RETRY_TAG = "Label_retry";
	private const string LABEL_BEST_TAG = "Label_best";

	public GameObject player;

	GameObject gameObjectAux, gameRetryText, gameBestText;
	Lang langTranslator;

	void Start(){
		langTranslator = new Lang();
		gameObjectAux = GameObject.FindGameObjectWithTag(GAME_OVER_TAG);
        gameObjectAux.GetComponent<Text>().text = langTranslator.getString("game_over");
		showLastScore(SaveStateHelper.Instance.getLastScore(), SaveStateHelper.Instance.getBestScore());
	}
	
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			goMain();
		}
	}

	public void restartScene(){
		SceneManager.LoadScene("Play");
	}

	public void goMain(){
		SceneManager.LoadScene("Main");
	}

	void showLastScore(int score, int best){
		gameRetryText = GameObject.FindGameObjectWithTag(LABEL_RETRY_TAG);
        // The number follows the translated label after a single space.
        gameRetryText.GetComponent<Text>().text = langTranslator.getString("play_score") + " " + score;

		gameBestText = GameObject.FindGameObjectWithTag(LABEL_BEST_TAG);
        gameBestText.GetComponent<Text>().text = langTranslator.getString("best_score") + " " + best;
	}

}
