/*
 * Keeps the on-screen HUD in step with game events: while enabled it subscribes handlers to
 * GameEventManager's static events, turns each integer payload into a running total, clamps it,
 * and writes it to an NGUI label or toggles life and shield sprites. Score changes are animated by
 * a coroutine that eases a displayed float toward the real total each frame. Lives keep both the
 * previous and the new count, so OnLivesUpdate must run before the OnAnimateLives coroutine that
 * blinks the changed sprite. The popup menu slides between two positions, and OnPopupMenu disables
 * its colliders until OnPopupComplete enables them again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour {

	#region GameObjects
	public GameObject resetButton;
	public GameObject pauseButton;
	public GameObject popupButton;
	public Transform popupArrow;
	public UILabel txtScore;
	public UILabel txtDistance;
	public UILabel txtCargo;
	public UILabel txtCargoMax;
	public UILabel txtLevel;
	public UILabel txtLives;
	public UILabel txtTimes;
	public UILabel txtCoins;
	public GameObject txtGameMessage;
	public GameObject[] lives;
	public GameObject[] shields;

	#endregion
	// Score Tracking

	int gLevel;
	int gLives;
	int gScore;
	int gDistance;
	int gTimes;
	int gCoins;
	int gCargo;
	int gCargoMax;
	int gShields; 
	TimeSpan dispTime;
	/// <summary>
	/// Filled once in Start from the popup button's children; SetPopupcollidersActive walks this
	/// array, so it cannot be called before Start.
	/// </summary>
	Collider[] popupColliders;
	// Score Animation Tracking
	float scoreCount;
	/// <summary>
	/// Life count before the latest OnLivesUpdate, read by OnAnimateLives to pick which sprite to
	/// blink.
	/// </summary>
	int originalLives;
	/// <summary>
	/// 0 while the popup menu is in its resting place, 1 while it is slid out; OnPopupMenu flips it
	/// and OnPopupComplete reads it for the arrow.
	/// </summary>
	int popupMenuCtr;

	/// <summary>
	/// When true, OnLivesUpdate leaves the life sprites alone so that OnAnimateLives can drive
	/// them.
	/// </summary>
	public bool animateLives = true;

	
	// Subscribe directly to Global event
	void OnEnable() {
		// GameScoreUpdate goes to OnAnimateScore rather than OnScoreUpdate, so score changes
		// raised as events are eased on screen.
		GameEventManager.GameRestart += OnGameRestart;
		GameEventManager.GameOver += OnGameOver;
		GameEventManager.GamePopupMenu +=OnPopupMenu;
		
		GameEventManager.GameDistanceUpdate += OnDistanceUpdate;
		GameEventManager.GameCargoUpdate += OnCargoUpdate;
		GameEventManager.GameCargoMaxUpdate += OnCargoMaxUpdate;
		GameEventManager.GameScoreUpdate += OnAnimateScore;
		GameEventManager.GameLivesUpdate += OnLivesUpdate;
		GameEventManager.GameTimesUpdate += OnTimeUpdate;
		GameEventManager.GameCoinsUpdate += OnCoinsUpdate;
	}
	
	// Unsubscribe
	void OnDisable() {
		// The events are static, so a handler left subscribed would keep this component referenced
		// and still be called; every += in OnEnable has its -= here.
		GameEventManager.GameRestart -= OnGameRestart;
		GameEventManager.GamePopupMenu -= OnPopupMenu;
		GameEventManager.GameOver -= OnGameOver;
		GameEventManager.GameDistanceUpdate -= OnDistanceUpdate;
		GameEventManager.GameCargoUpdate -= OnCargoUpdate;
		GameEventManager.GameCargoMaxUpdate -= OnCargoMaxUpdate;
		GameEventManager.GameScoreUpdate -= OnAnimateScore;
		GameEventManager.GameLivesUpdate -= OnLivesUpdate;
		GameEventManager.GameTimesUpdate -= OnTimeUpdate;
		GameEventManager.GameCoinsUpdate -= OnCoinsUpdate;
		
	}
	
	void Start () {

		// With the default overload only colliders on active objects are collected, including any
		// on popupButton itself.
		popupColliders = popupButton.GetComponentsInChildren<Collider> ();
		SetPopupcollidersActive (true);

		if (shields.Length > 0) {
			for (int i =0; i < shields.Length; i++) {
				shields [i].SetActive (false);								
			}
		}
	}
	
	//reset default Game Score and Time	
	public void OnGameRestart() {	
		//PopUp on Screen
		NGUIHelper.OnUITweenPosition (popupButton, 0.0f, new Vector2(-576, 100), new Vector2(-576, 100), -1.0f);

		// Counters go back to zero; gLives is then taken from the number of life sprites, so the
		// sprite array length sets the starting life count.
		gLevel = 0;
		gLives = 0;
		gScore = 0;
		gTimes = 0;
		gCoins = 0;
		gCargo = 0;
		gCargoMax = 0;
		gShields = 0;
		originalLives = 0;

		dispTime = TimeSpan.FromSeconds(gTimes);
		scoreCount = 0.0f;

		if (lives.Length > 0) {
			gLives = lives.Length;
			for (int i =0; i < lives.Length; i++) {
				lives[i].SetActive(true);
			}
		}

		if (shields.Length > 0) {
			for (int i =0; i < shields.Length; i++) {
				shields[i].SetActive(false);
			}
		}
		//* Score = 0
		if (txtScore != null) {
			txtScore.text = "0";
		}
		//* Lives = 0
		if (txtLives != null) {
			txtLives.text = "0";
		}
		//* Level = 0
		if (txtLevel != null) {
			txtLevel.text = "0";
		}
		//* Time = 00:00
		if (txtTimes != null) {
		txtTimes.text = string.Format("{0:00}:{1:00}", dispTime.Minutes, dispTime.Seconds);
		}
	}
	
	public void OnScoreUpdate(int amount) {
		gScore += amount;
		// Score never goes below zero: 5 plus -8 gives 0, not -3.
		if (gScore <= 0) {
			gScore = 0;
		}
		if (txtScore) {
			txtScore.text = gScore.ToString ();
		}
	}

	public void OnDistanceUpdate(int amount) {
		// Distance is an absolute reading that replaces the old value, unlike score and coins,
		// which add deltas.
		gDistance = amount;
		if (gDistance <= 0) {
			gDistance = 0;
		}
		txtDistance.text = gDistance.ToString ();
		
	}
	
	public void OnLevelUpdate(int amount) {
		gLevel += amount;
		// Level floors at 1, not 0, so a first call with 0 or a negative amount shows 1.
		if (gLevel <= 0) {
			gLevel = 1;
		}
		txtLevel.text = gLevel.ToString ();		
	}

	public void OnLivesUpdate(int amount) {
		// Saved before the change so that OnAnimateLives can compare the old and new counts.
		originalLives = gLives;
		gLives += amount;
		// Capped at three; the highest slot OnAnimateLives touches is lives[2].
		gLives = Mathf.Clamp (gLives, 0, 3);

		// This runs only when animateLives is off. A gain shows the sprite of the new last life,
		// so 1 to 2 shows lives[1]; a loss hides the lost one, so 3 to 2 hides lives[2].
		int slot = (amount > 0) ? gLives - 1 : gLives;
		if (slot <= lives.Length -1 && !animateLives) {
			bool isActive = (amount > 0) ? true : false;			
			lives[slot].SetActive (isActive);
		}
		
		if (txtLives) {
			txtLives.text = gLives.ToString ();
		}

	}

	public void OnShieldUpdate(int amount) {
		gShields += amount;
		// Clamped to 0..3. A gain shows the newest shield's sprite and a loss hides the one just
		// lost, so 1 to 2 shows shields[1] and 2 to 1 hides shields[1].
		gShields = Mathf.Clamp (gShields, 0, 3);

		if (gShields <= shields.Length) {
			if(amount > 0){
				shields[gShields -1].SetActive (true);						
			}else {
				shields[gShields].SetActive (false);				
			}
		}
	}
	
	public void OnCargoUpdate(int amount) {
		gCargo += amount;

		if(txtCargo) {
			txtCargo.text = gCargo.ToString();
		}
	}
	
	public void OnCargoMaxUpdate(int amount) {
		gCargoMax += amount;
		
		if (txtCargoMax) {
			txtCargoMax.text = gCargoMax.ToString();
		}
	}
	
	public void OnTimeUpdate(int amount) {
		// Seconds stay between 0 and 720, so the mm:ss label tops out at 12:00; 75 seconds shows
		// as 01:15.
		gTimes = Mathf.Clamp(gTimes + amount, 0, 720);
		dispTime = TimeSpan.FromSeconds(gTimes);
		txtTimes.text = string.Format("{0:00}:{1:00}", dispTime.Minutes, dispTime.Seconds);
	}
	
	public void OnCoinsUpdate(int amount) {
		gCoins += amount;
		// Coins floor at zero, like score.
		if (gCoins < 0) {
			gCoins = 0;
		}
		txtCoins.text = gCoins.ToString ();
		
	}
	
	public void OnGameOver() {

		NGUIHelper.OnUILabelSetText (txtGameMessage, "Game Over!");
		NGUIHelper.OnUITweenPosition (txtGameMessage, 1.0f, new Vector2(0, 500), new Vector2(0, -20), -1);

	}
	
	public void ToggleIconActive(GameObject iconOn, GameObject iconOff) {
		
		// Swaps which of the two icons is shown. If neither is active nothing changes; if both
		// are, only iconOn is turned off.
		if (iconOn.activeSelf == true) {
			iconOn.SetActive (false);
			iconOff.SetActive (true);
		}
		else if (iconOff.activeSelf == true ) {
			iconOff.SetActive (false);
			iconOn.SetActive (true);
		}
		
	}

	/// <summary>
	/// Public entry point for the private coroutine. The message tweens in, and the tween back out
	/// starts one second after the first.
	/// </summary>
	public void OnAnimateGameMessage(string message) {
		StartCoroutine (AnimateGameMessage (message));
	}

	IEnumerator AnimateGameMessage(string message){
		
		NGUIHelper.OnUILabelSetText (txtGameMessage, message);
		NGUIHelper.OnUITweenPosition (txtGameMessage, 1.0f, new Vector2(0, 500), new Vector2(0, 100));
		yield return new WaitForSeconds(1.0f);
		NGUIHelper.OnUITweenPosition (txtGameMessage, 1.0f, new Vector2(0, 100), new Vector2(0, 500));
		
		
	}

	public void OnAnimateScore(int amount) {
		StartCoroutine (AnimateScore (amount));
	}
		
	/// <summary>
	/// Each call starts its own coroutine, which adds its amount once and then steps every frame
	/// until the display catches up.
	/// </summary>
	IEnumerator AnimateScore(int amount) {
		
		gScore += amount;
		if (gScore <= 0) {
			gScore = 0;
		}

		while (true) {
			// test if scoreCount is close enough to score and slow down
			if(scoreCount < gScore-1) {
				// get distance between displayed score and real score (gets smaller and smaller) and convert to representational decimal 0.1, 0.01, 0.001, etc
				scoreCount -= ((scoreCount - gScore)*0.1f);
				// Going from 0 toward 100, the rounded display reads 10, 19, 27 and so on, slowing
				// as it nears the total.
				txtScore.text = Mathf.Round(scoreCount).ToString();

			}else{
				// Reached once scoreCount is within one point of gScore, or at once when the total
				// is at or below the displayed count; the exact total is then written.
				txtScore.text = gScore.ToString();
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Must be started with StartCoroutine after OnLivesUpdate has set originalLives and gLives. It
	/// toggles the changed sprite count times, waiting delay seconds after each toggle, then
	/// redraws the row. For 3 lives down to 2 with count 4, lives[2] goes off, on, off, on, and the
	/// redraw leaves lives[0] and lives[1] shown. It indexes lives[2] directly, so the array needs
	/// three entries.
	/// </summary>
	public IEnumerator OnAnimateLives(float delay, int count) {
		//to count for visual lives in HUD
		int startCount = 0;


		while(startCount < count){
			// The 3-to-3 case covers a gain while already at the cap, which still blinks the top
			// sprite.
			if (originalLives == 3 && gLives == 3) {			
				bool isActive = (lives[2].activeSelf == true) ? false : true;			
				lives[2].SetActive (isActive);			
			}
			if (originalLives == 3 && gLives == 2) {			
				bool isActive = (lives[2].activeSelf == true) ? false : true;			
				lives[2].SetActive (isActive);			
			}
			if (originalLives == 2 && gLives == 3) {			
				bool isActive = (lives[2].activeSelf == true) ? false : true;			
				lives[2].SetActive (isActive);			
			}
			if (originalLives == 2 && gLives == 1) {		
				bool isActive = (lives[1].activeSelf == true) ? false : true;			
				lives[1].SetActive (isActive);			
			}
			if (originalLives == 1 && gLives == 2) {						
				bool isActive = (lives[1].activeSelf == true) ? false : true;			
				lives[1].SetActive (isActive);			
			}			
			
			// At zero lives the first sprite blinks, whatever the previous count was.
			if (gLives == 0) {			
				bool isActive = (lives[0].activeSelf == true) ? false : true;			
				lives[0].SetActive (isActive);			
			}			
			
			yield return new WaitForSeconds(delay);
			startCount ++;
		}
		
		//keep to one visible sprite
		for (int i = 0; i < lives.Length; i++) {
			lives[i].SetActive(false);		
		}
		
		//animation revert back to current life
		if (gLives == 1) {
			lives [0].SetActive (true);						
		}
		if (gLives == 2) {
			lives [0].SetActive (true);
			lives [1].SetActive (true);
		}
		if (gLives == 3) {
			lives [0].SetActive (true);
			lives [1].SetActive (true);
			lives [2].SetActive (true);			
		}
	}

	void OnPopupComplete(){
		SetPopupcollidersActive (true);

		// The arrow angle follows the state OnPopupMenu just set: 90 degrees when closed, 270 when
		// slid out.
		if (popupMenuCtr == 0) {
			popupArrow.localEulerAngles = new Vector3(0, 0, 90);		
		} else if (popupMenuCtr == 1) {
			popupArrow.localEulerAngles = new Vector3(0, 0, 270);
		}
	}

	void OnPopupMenu(){

		if (popupMenuCtr == 0) {				
			popupMenuCtr = 1;			
			NGUIHelper.OnUITweenPosition (popupButton, 1.0f, new Vector2(-750, 100), new Vector2(-750, -210), -10);
			// The colliders stay off during the slide until OnPopupComplete turns them back on.
			SetPopupcollidersActive (false);
		} else if (popupMenuCtr == 1) {
			popupMenuCtr = 0;
			NGUIHelper.OnUITweenPosition (popupButton, 1.0f, new Vector2(-750, -210), new Vector2(-750, 100), -1);
			SetPopupcollidersActive (false);
		}


	}

	public void SetPopupcollidersActive(bool isActive){

		for (int i = 0; i < popupColliders.Length; i++) {
			popupColliders[i].enabled = isActive;

		}

	}


}
