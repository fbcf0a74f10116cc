/*
 * Runs one round of a touch-steered dodging game: the body keeps sinking while a coroutine pushes
 * it sideways, obstacles and pickups spawn around it on timers, and the score grows with the time
 * survived. Start measures the orthographic view, builds the prefab arrays, starts the spawn
 * coroutines and picks a first direction. Update limits the velocity, flips the direction on each
 * new touch, draws the trail, and ends the round once the isVisible component reports the body out
 * of view. A collision with an obstacle also ends the round, and each of the three pickups has its
 * own effect. The endGame flag is the shared stop signal: every looping coroutine checks it, and
 * gameEnd saves the score and then loads the Retry scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine; 
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{

	/// <summary>
	/// Obstacle prefabs in three sizes of four planets. Start copies them into arrayPlanets, and
	/// newRandomObstacle picks one at random from that array.
	/// </summary>
	public GameObject planet1Small, planet2Small, planet3Small, planet4Small, planet1Normal, planet2Normal, planet3Normal, planet4Normal, planet1Big, planet2Big;
	public GameObject planet3Big, planet4Big, destroyAllInstance, moreTimeInstance, slowSpeedInstance;
	public Font font;
	public Texture backButtonTexture;
	public Shader shaderFollower;
	public Sprite lostGamePlayer, playerRed, playerDestroyRed;
	/// <summary>
	/// Broken versions of the planets. destroyAllObjects picks one of these by matching the
	/// obstacle's current sprite name.
	/// </summary>
	public Sprite planet1SmallDestroy, planet2SmallDestroy, planet3SmallDestroy, planet4SmallDestroy, planet1NormalDestroy, planet2NormalDestroy, planet3NormalDestroy, planet4NormalDestroy, planet1BigDestroy, planet2BigDestroy, planet3BigDestroy, planet4BigDestroy;
    Camera cameraOrtographic;
    /// <summary>
    /// Speed cap for both axes, which Update enforces softly. The slow-down pickup lowers it by
    /// 0.25, to a floor of 1.5.
    /// </summary>
    float maxSpeedValue = 2f;

	/// <summary>
	/// timer holds the seconds survived and drives the score. detectLongTouch is the hold time in
	/// seconds after which a touch counts as strong. forceImpulse is the velocity step used by
	/// every push and every correction.
	/// </summary>
	float timer = 0, detectLongTouch = 0.25f, forceImpulse = 0.25f;
	GUIStyle guistyle;
	
	Vector3 rotationVector, oldPosition, auxPlayerPosition, auxOldPosition;
    Vector2 aux;
	Transform playerTransform;
	Rigidbody2D playerRigidBody;

	bool endGame = false, isInGoLeft = false, isInGoRight = false, showMoreTime = false, touchedStrong = false;
	float heightCam, widthCam, widthOrtographic, heightOrtographic, widthHalfOrtographic, heightHalfOrtographic, backButtonX, backButtonY, backButtonWidth, backButtonHeight, scoreX, scoreY;
	/// <summary>
	/// countTime acts as a flag. It is 1 while a touch is in progress, so a touch flips the
	/// direction only once, and it goes back to 0 when the touch ends.
	/// </summary>
	float scoreWidth, scoreHeight, dialogWidth, dialogHeight, startTime, realTime, countTime = 0;
	GameObject[] arrayPlanets, arrayComodines;
	int scoreValue = 0;
	MathHelper mathHelper;
	bool activeVibration;
	bool isSlowMode = false;
	/// <summary>
	/// Each push coroutine stores the incremented value when it starts and stops once a newer
	/// coroutine has changed it.
	/// </summary>
	int pushCount = 0;

	void Awake(){
	}

	void Start ()
	{
		playerTransform = GetComponent<Transform>();
		playerRigidBody = GetComponent<Rigidbody2D>();

		widthCam = Screen.width;
        heightCam = Screen.height;

        cameraOrtographic = Camera.main;
        // orthographicSize is half the view height in world units. For example, a size of 5 at an
        // aspect of 0.5 gives a view 10 units high and 5 units wide.
        heightOrtographic = 2f * cameraOrtographic.orthographicSize;
        widthOrtographic = heightOrtographic * cameraOrtographic.aspect;

        widthHalfOrtographic = widthOrtographic / 2f;
        heightHalfOrtographic = heightOrtographic / 2f;

        backButtonX = widthCam * Constants.BACK_BUTTON_PERCENT_X;
        backButtonY = heightCam * Constants.BACK_BUTTON_PERCENT_Y;
        // The button uses this width-based size for both of its sides, so it is square.
        backButtonHeight = widthCam * Constants.BACK_BUTTON_HEIGHT_PERCENT_X;

        scoreValue = 0;
        timer = 0;
        isSlowMode = false;

        scoreX = widthCam * Constants.SCORE_PERCENT_X;
        scoreY = heightCam * Constants.SCORE_PERCENT_Y;
        scoreWidth = widthCam * Constants.SCORE_WIDTH_PERCENT;
        scoreHeight = heightCam * Constants.SCORE_HEIGHT_PERCENT;

        dialogWidth = widthCam * Constants.DIALOG_WIDTH_PERCENT;
        dialogHeight = heightCam * Constants.DIALOG_HEIGHT_PERCENT;

		mathHelper = new MathHelper();
		guistyle = mathHelper.configGuiStyle(font);
		activeVibration = SaveStateHelper.Instance.getStateVibration();

		arrayPlanets = new GameObject[]{planet1Small, planet2Small, planet3Small, planet4Small, planet1Normal, planet2Normal, planet3Normal, planet4Normal, planet1Big, planet2Big, planet3Big, planet4Big};
		arrayComodines = new GameObject[]{ destroyAllInstance, moreTimeInstance, slowSpeedInstance };

		// Starting point for the trail, so the first segment begins at the spawn position.
		oldPosition = playerTransform.position;
		
		addAlwaysObstacles();
		addAlwaysComodines();

		if(mathHelper.randomTrueFalse()){
			playerGoRight();
		}
		else{
			playerGoLeft();
		}
	}

	// Desenha os labels na tela
	void OnGUI(){
		GUI.Label(new Rect(scoreX, scoreY, scoreWidth, scoreHeight), scoreValue.ToString(), guistyle);
		
		if(showMoreTime && !endGame){
			// Anchors the +500 label to a point 6 world units below the player, converted to
			// screen pixels.
			aux = cameraOrtographic.WorldToScreenPoint(new Vector3(playerTransform.position.x, playerTransform.position.y - 6, playerTransform.position.z));
			GUI.Label(new Rect(aux.x, aux.y + 100, dialogWidth, dialogHeight), "+500", guistyle);
			// This is called on every OnGUI pass while the flag is set, so several half-second
			// coroutines can be running; the first one to finish clears the flag.
			showMessageMoreTime();
		}

		GUI.backgroundColor = Color.clear;
		if(GUI.Button(new Rect(backButtonX, backButtonY, backButtonHeight, backButtonHeight), backButtonTexture)){
			goBack();
		}
	}
	
	void Update(){

		if(!endGame){
			timer += Time.deltaTime;
			// The score is hundredths of a second survived. For example, 12.34 s gives a score of
			// 1234.
			scoreValue = Mathf.RoundToInt(timer * 100);

			// When the body falls faster than the cap, it gets one step of upward correction per
			// frame. When its vertical speed is zero or upward, it is pushed back down, so it
			// keeps sinking.
			if(playerRigidBody.velocity.y < - maxSpeedValue){
				playerRigidBody.velocity += new Vector2( 0, forceImpulse );
			}
			
			if(playerRigidBody.velocity.y >= 0){
				playerRigidBody.velocity += new Vector2( 0, - forceImpulse );
			}

			// Only the side currently being pushed is limited horizontally.
			if(isInGoLeft){
				if(playerRigidBody.velocity.x < - maxSpeedValue){
					playerRigidBody.velocity += new Vector2( forceImpulse, 0 );
				}
			}

			if(isInGoRight){
				if(playerRigidBody.velocity.x > maxSpeedValue){
					playerRigidBody.velocity += new Vector2( - forceImpulse, 0 );
				}
			}

			// Leaving the camera view ends the round, just as hitting an obstacle does.
			if(GetComponent<isVisible>().visible){

				foreach (Touch touchP in Input.touches) {
					// Only the first Began of a touch flips the direction. Any later touch is
					// ignored until an Ended or Canceled phase resets countTime.
					if( touchP.phase == TouchPhase.Began && countTime == 0){
						startTime = Time.time;
						countTime = 1;

						if(isInGoLeft){
							playerGoRight();
						}
						else{
							playerGoLeft();
						}
					}

					if (touchP.phase == TouchPhase.Moved || touchP.phase == TouchPhase.Stationary){
						realTime = Time.time - startTime;
						
						// For example, with detectLongTouch at 0.25, holding for 0.3 s marks the
						// touch as strong. The push loop then adds upward velocity on each of its
						// steps.
						if(realTime > detectLongTouch){
							touchedStrong = true;
						}
					}

					if (touchP.phase == TouchPhase.Ended || touchP.phase == TouchPhase.Canceled){
						realTime = 0;
						countTime = 0;
						touchedStrong = false;
					}
				}

				// A trail segment is drawn only on frames where randomTrueFalse returns true. It
				// is red while the slow-down effect is active.
				if(mathHelper.randomTrueFalse()){
					if(isSlowMode){
						mathHelper.drawLine(oldPosition, playerTransform.position, Color.red, 0.5f, 0.1f, new Material(shaderFollower));
					}
					else{
						mathHelper.drawLine(oldPosition, playerTransform.position, Color.white, 0.5f, 0.1f, new Material(shaderFollower));
					}
				}

				// This runs whether or not a segment was drawn, so each segment starts at the
				// previous frame's position.
				oldPosition = playerTransform.position;
			}
			else{
				gameEnd();
			}
		}

		// Escape returns to Main at any time, even after the round has ended.
		if (Input.GetKeyDown(KeyCode.Escape)){
			goBack();
		}
	}

	/// <summary>
	/// The guard stops a second push coroutine from starting for the same direction. The old one
	/// exits when its flag is cleared or a newer push coroutine has started.
	/// </summary>
	void playerGoLeft(){
		if(!isInGoLeft){
			isInGoLeft = true;
			isInGoRight = false;
			delayPlayerGoLeft();
		}
	}

	/// <summary>
	/// Mirror of playerGoLeft. Clearing isInGoLeft makes the left push loop exit on its next check.
	/// </summary>
	void playerGoRight(){
		if(!isInGoRight){
			isInGoRight = true;
			isInGoLeft = false;
			delayPlayerGoRight();
		}
	}

	/// <summary>
	/// endGame is set first, which stops Update's game logic and every looping coroutine. The score
	/// is saved before the Retry scene reads it.
	/// </summary>
	void gameEnd(){
		endGame = true;

		SaveStateHelper.Instance.setLastScore(scoreValue);
		showPlayerLost();
		StartCoroutine(OnWaitGoSceneRetry());
	}

	/// <summary>
	/// The 0.2 s wait keeps the lost sprite on screen before the scene changes.
	/// </summary>
	IEnumerator OnWaitGoSceneRetry() {
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadScene("Retry"); 
	}

	/// <summary>
	/// The tag checks are separate ifs. Every pickup removes all pickups currently in the scene.
	/// </summary>
	void OnCollisionEnter2D(Collision2D c) {
        if (c.gameObject.tag == Constants.OBSTACLE_TAG){
			if(activeVibration){
				Handheld.Vibrate();
            }

			gameEnd();
		}
        if (c.gameObject.tag == Constants.DESTROY_ALL_TAG){
			if(activeVibration){
				Handheld.Vibrate();
			}

			destroyAllObjects();
			destroyAllComodins();
		}
        if (c.gameObject.tag == Constants.MORE_TIME_TAG){
			if(activeVibration){
				Handheld.Vibrate();
			}

			destroyAllComodins();
			showMoreTime = true;
			// Five extra seconds on the timer add 500 points, which matches the +500 label.
			timer+=5;
		}
        if (c.gameObject.tag == Constants.MAX_SPEED_TAG){
			if(activeVibration){
				Handheld.Vibrate();
			}

			// The cap drops from 2 to 1.75 and then to 1.5. At 1.5 the check fails, so later
			// pickups only change the sprite.
			if(maxSpeedValue >= 1.75f){
				maxSpeedValue-= 0.25f;
			}

			destroyAllComodins();
			GetComponent<SpriteRenderer>().sprite = playerRed;
			isSlowMode = true;
		}
	}

	// adiciona coroutine para add objetos na tela
	void addAlwaysObstacles(){
		StartCoroutine(OnAddAlwaysObstacles());
	}

	/// <summary>
	/// Each pass spawns three obstacles: one around the player and one a full view width to each
	/// side. The wait shrinks as the score rises; for example, at a score of 3000 it is 0.3 s.
	/// </summary>
	IEnumerator OnAddAlwaysObstacles(){
		while(!endGame){
			newRandomObstacle(mathHelper.getRandomPositionObstacle(playerTransform.position, widthHalfOrtographic, heightOrtographic));
			newRandomObstacle(mathHelper.getRandomPositionObstacle(new Vector3(playerTransform.position.x + widthOrtographic, playerTransform.position.y, playerTransform.position.z), widthHalfOrtographic, heightHalfOrtographic));
			newRandomObstacle(mathHelper.getRandomPositionObstacle(new Vector3(playerTransform.position.x - widthOrtographic, playerTransform.position.y, playerTransform.position.z), widthHalfOrtographic, heightHalfOrtographic));

			if(scoreValue > 5000){
				yield return new WaitForSeconds(0.15f);
			}
			else if(scoreValue > 3500){
				yield return new WaitForSeconds(0.25f);
			}
			else if(scoreValue > 2500){
				yield return new WaitForSeconds(0.3f);
			}
			else if(scoreValue > 1000){
				yield return new WaitForSeconds(0.4f);
			}
			else{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	// adiciona coroutine para add objetos na tela
	void addAlwaysComodines(){
		StartCoroutine(OnAddAlwaysComodines());
	}

	/// <summary>
	/// The wait comes first, so no pickup appears at the start of the round. After that, one pickup
	/// spawns every 5 s.
	/// </summary>
	IEnumerator OnAddAlwaysComodines(){
		while(!endGame){
			yield return new WaitForSeconds(5);
			newDestroyComodinObstacle(mathHelper.getRandomPositionObstacle(playerTransform.position, widthHalfOrtographic, heightOrtographic));
		}
	}

	void newRandomObstacle(Vector3 positionObstacle){
		destroyObstacleGenerated(Instantiate(mathHelper.randomListInterval(arrayPlanets), positionObstacle, Quaternion.identity));
	}

	void newDestroyComodinObstacle(Vector3 positionObstacle){
		GameObject clone =  Instantiate(mathHelper.randomListInterval(arrayComodines), positionObstacle, Quaternion.identity);
		clone.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 45);
		destroyObstacleGenerated(clone);
	}

	void destroyObstacleGenerated(GameObject clone){
		StartCoroutine(OnDestroyObstacleGenerated(clone));
	}

	/// <summary>
	/// Every spawned clone is destroyed 15 s after it is created, whether or not it was hit.
	/// </summary>
	IEnumerator OnDestroyObstacleGenerated(GameObject clone){
		yield return new WaitForSeconds(15);
		Destroy(clone); 
	}

	void showMessageMoreTime(){
		StartCoroutine(OnShowMessageMoreTime());
	}

	IEnumerator OnShowMessageMoreTime () {
		yield return new WaitForSeconds(0.5f);
		showMoreTime = false;
	}

	void delayPlayerGoLeft(){
		StartCoroutine(OnPlayerDelayGoLeft());
	}

	/// <summary>
	/// Every 0.1 s this adds one leftward step. While the touch is strong, it also adds another
	/// leftward step and twice forceImpulse upward.
	/// </summary>
	IEnumerator OnPlayerDelayGoLeft() { 
		int push = ++pushCount;
		while(isInGoLeft && !endGame && push == pushCount){
			if(touchedStrong){
				playerRigidBody.velocity += new Vector2( - forceImpulse, forceImpulse * 2 );
			}
			
			playerRigidBody.velocity += new Vector2( - forceImpulse, 0 );
			yield return new WaitForSeconds(0.1f);
		}
	}

	void delayPlayerGoRight(){
		StartCoroutine(OnPlayerDelayGoRight());
	}

	IEnumerator OnPlayerDelayGoRight() { 
		int push = ++pushCount;
		while(isInGoRight && !endGame && push == pushCount){
			if(touchedStrong){
				playerRigidBody.velocity += new Vector2( forceImpulse, forceImpulse * 2 );
			}
			
			playerRigidBody.velocity += new Vector2( forceImpulse, 0 );
			yield return new WaitForSeconds(0.1f);
		}
	}

	void showPlayerLost(){
		if(isSlowMode){
			GetComponent<SpriteRenderer>().sprite = playerDestroyRed;
		}
		else{
			GetComponent<SpriteRenderer>().sprite = lostGamePlayer;
		}
		// Removing the Rigidbody2D stops physics and any further collisions with the body.
		Destroy(GetComponent<Rigidbody2D>());
		playerRigidBody.velocity = new Vector2(0, 0);
	}

	/// <summary>
	/// Each obstacle gets the broken sprite that matches its current sprite name, and any other
	/// name keeps its sprite. Each obstacle also loses its CircleCollider2D, so it can no longer
	/// end the round, and is destroyed 0.5 s later.
	/// </summary>
	void destroyAllObjects(){
		GameObject[] gameObjects;
		gameObjects = GameObject.FindGameObjectsWithTag(Constants.OBSTACLE_TAG);

		for (var i = 0 ; i < gameObjects.Length ; i ++) {
			if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet1-big"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet1BigDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet2-big"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet2BigDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet3-big"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet3BigDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet4-big"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet4BigDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet1-normal"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet1NormalDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet2-normal"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet2NormalDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet3-normal"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet3NormalDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet4-normal"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet4NormalDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet1-small"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet1SmallDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet2-small"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet2SmallDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet3-small"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet3SmallDestroy;
			}
			else if(gameObjects[i].GetComponent<SpriteRenderer>().sprite.name == "planet4-small"){
				gameObjects[i].GetComponent<SpriteRenderer>().sprite = planet4SmallDestroy;
			}
			Destroy(gameObjects[i].GetComponent<CircleCollider2D>());
			delayDesctroyGameObject(gameObjects[i]);
		}
	}

	void delayDesctroyGameObject(GameObject enemy){
		StartCoroutine(OnDelayDesctroyGameObject(enemy));
	}

	IEnumerator OnDelayDesctroyGameObject(GameObject enemy) { 
		yield return new WaitForSeconds(0.5f);
		Destroy(enemy);
	}

	/// <summary>
	/// Removes every pickup of all three kinds, found by tag.
	/// </summary>
	void destroyAllComodins(){
		GameObject[] gameObjects;
		
		gameObjects = GameObject.FindGameObjectsWithTag(Constants.MORE_TIME_TAG);
		for (var i = 0 ; i < gameObjects.Length ; i ++) {
			Destroy(gameObjects[i]);
		}

		gameObjects = GameObject.FindGameObjectsWithTag(Constants.DESTROY_ALL_TAG);
		for (var i = 0 ; i < gameObjects.Length ; i ++) {
			Destroy(gameObjects[i]);
		}

		gameObjects = GameObject.FindGameObjectsWithTag(Constants.MAX_SPEED_TAG);
		for (var i = 0 ; i < gameObjects.Length ; i ++) {
			Destroy(gameObjects[i]);
		}
	}

	/// <summary>
	/// Leaves the round for Main without saving the score.
	/// </summary>
	void goBack(){
		SceneManager.LoadScene("Main"); 
	}
	
}
