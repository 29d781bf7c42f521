/*
 * Runs the game as a controller that survives scene loads: Awake registers the instance as the
 * singleton and marks it DontDestroyOnLoad, and while enabled it listens to GameEventManager for
 * scene requests, pause, and the score, lives and distance monitors. Each scene request plays the
 * button sound, waits one second in a coroutine and then calls Application.LoadLevel; because the
 * object survives the load, the coroutine can keep running afterwards. Run totals live in
 * auto-properties that the load coroutines reset and the monitor handlers update. Start either
 * raises GameMenu or plays the logo music, then stores the first-run flag through PlayerPrefsX.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameManager : MonoBehaviour
{
	
	public enum GameMode { METERS, POINTS }
	public GameMode gMode = GameMode.POINTS;

	public enum GameSpeed { NORMAL, FAST }
	public GameSpeed gSpeed;
	
	public enum GameDifficulty { EASY, HARD }
	public GameDifficulty gDifficulty;
	
	public enum ContinueState { ToMenu, ToGame }
	public ContinueState cState;

	public int MaxScoreEntries {
		get {return maxEntryCount;}set{maxEntryCount = value;}
	}
	
	/// <summary>
	/// Set by OnPause and OnUnPause together with Time.timeScale.
	/// </summary>
	public bool GamePaused { get; set; }
	
	// Scene Tracking
	public bool InCutScene { get; set; }

	public int SceneLevel { get; set; }

	// Score Tracking
	public int GameScore { get; set; }
	public int PlayerLives { get; set; }
	public int PlayerCargo { get; set; }
	public int PlayerShield { get; set; }
	public int PlayerTime { get; set; }
	public int GameDistance { get; set; }

	/// <summary>
	/// When set, Start raises GameMenu instead of playing the logo music.
	/// </summary>
	public bool skipLoadScreens;
	public bool invincibility;
	/// <summary>
	/// Backs MaxScoreEntries; it stays five unless set through the property.
	/// </summary>
	private int maxEntryCount = 5;
	#region Audio Clips
	// Game Background Music Tracks
	public AudioClip logoMusic;
	public AudioClip gameMusic;
	public AudioClip introMusic;
	public AudioClip menuMusic;

	// Game Sounds
	public AudioClip countSound;
	public AudioClip shipFireSound;
	public AudioClip extraLifeSound;
	public AudioClip shieldSound;
	public AudioClip shieldDownSound;
	public AudioClip bombSound;
	public AudioClip maxPointsSound;
	public AudioClip highScoreSound;
	public AudioClip blockDeathSound;
	public AudioClip buttonSound; 
	public AudioClip toggleSound; 

	// Game Fade Audio Volume down from 1 to 0
	public AnimationClip audioFadeVolumeMinClip;
	#endregion AudioClips
	#region GameObjects
	//Prefabs
	public GameObject pointsPrefab;
	public GameObject bigBombPrefab;
	#endregion GameObjects

	#region Players
	// Players Name for Score Tracking
	public string PlayerName { get; set; }
	#endregion Players

	public int InCollision { get; set; }

	/// <summary>
	/// When set, Start stores the first-run flag as false before reading it, so the read sees false
	/// on this run.
	/// </summary>
	public bool resetGameState;

	// Singleton
	static GameManager instance = null;
	/// <summary>
	/// Reading Instance before any GameManager exists creates one on a new GameObject; AddComponent
	/// runs Awake immediately, which stores the instance and keeps it across scene loads.
	/// </summary>
	public static GameManager Instance {
		get {
			if(instance == null) { instance = new GameObject("GameManager").AddComponent<GameManager>(); }
			return instance;
		}
	}
	
	// Subscribe directly to event
	void OnEnable() {
		//None-monitor Global Game Events
		GameEventManager.GameIntro += OnLoadIntro;
		// Unity calls OnEnable after Awake and before Start, so these handlers are in place when
		// Start raises GameMenu.
		GameEventManager.GameStart += OnLoadGame;
		GameEventManager.GameMenu += OnLoadMenu;
		GameEventManager.GameLeaderBoard += OnLoadLeaderBoard;
		GameEventManager.GameCredits += OnLoadCredits;
		GameEventManager.GamePause += OnPause;
		GameEventManager.GameUnPause += OnUnPause;
		GameEventManager.GameRestart += OnGameRestart;

		//Monitors
		GameEventManager.GameScoreUpdate += OnScoreUpdate;
		GameEventManager.GameLivesUpdate += OnLivesUpdate;
		GameEventManager.GameDistanceUpdate += OnDistanceUpdate;		
	}
	
	// Unsubscribe
	void OnDisable() {
		// Every subscription made in OnEnable is removed here, so the static events stop calling
		// this component.
		GameEventManager.GameIntro -= OnLoadIntro;
		GameEventManager.GameStart -= OnLoadGame;
		GameEventManager.GameMenu -= OnLoadMenu;			
		GameEventManager.GameLeaderBoard -= OnLoadLeaderBoard;
		GameEventManager.GameCredits -= OnLoadCredits;
		GameEventManager.GamePause -= OnPause;
		GameEventManager.GameUnPause -= OnUnPause;
		GameEventManager.GameRestart -= OnGameRestart;

		//Monitors
		GameEventManager.GameScoreUpdate -= OnScoreUpdate;
		GameEventManager.GameLivesUpdate -= OnLivesUpdate;
		GameEventManager.GameDistanceUpdate -= OnDistanceUpdate;		
	}
	
	
	
	//Awake is always called before any Start functions
	void Awake ()
	{		
		// Points the singleton at this component; passing the component to DontDestroyOnLoad keeps
		// its whole GameObject across LoadLevel calls.
		instance = this;	
		DontDestroyOnLoad (instance);
	}


	//Use this for initialization
	void Start () {

		//*play audio created in Start method
		if (skipLoadScreens) {
			// Because OnEnable already subscribed OnLoadMenu, this raise makes this object load
			// the Menu scene after its one-second delay.
			GameEventManager.TriggerGameMenu ();			
		}else {
			AudioHelper.CreatePlayAudioObject(logoMusic);
		}
	
		if (resetGameState) {
			PlayerPrefsX.setInitialState = false;
			PlayerPrefsX.SetBool ("iniState", false);		
		}
		
		//*Initial State upon installation
		PlayerPrefsX.setInitialState = PlayerPrefsX.GetBool ("iniState");				
		
		if (!PlayerPrefsX.setInitialState) {
			PlayerPrefsX.SetBool ("iniState", true);			
		}
				
	}
		
	#region OnLoadGame

	public void OnGameRestart() {
		StartCoroutine (GameRestart ());
	}
	
	IEnumerator GameRestart() {		
		// The sound and the one-second wait come before the reset, so GUIManager's HUD reset on
		// the same event happens a second before these totals reset.
		AudioHelper.CreatePlayAudioObject (buttonSound, 1.0f, 1.0f, false, "GameButtonSound");
		yield return new WaitForSeconds (1.0f);
		
		GameScore = 0;
		GameDistance = 0;
		PlayerName = "Default";
		
		PlayerLives = 3;
		PlayerShield = 0;
		InCollision = 0;
				
		Application.LoadLevel ("Game");
		
		yield return null;
	}

	public void OnLoadIntro() {
		StartCoroutine (LoadIntro ());
	}

	IEnumerator LoadIntro() {
		AudioHelper.CreatePlayAudioObject (buttonSound, 1.0f, 1.0f, false, "GameButtonSound");
		
		yield return new WaitForSeconds (1.0f);
		
		Application.LoadLevel ("Intro");		
		
		yield return null;
	}

	public void OnLoadGame() {	
		StartCoroutine(LoadGame());
	}
	
	IEnumerator LoadGame() {
		AudioHelper.CreatePlayAudioObject (buttonSound, 1.0f, 1.0f, false, "GameButtonSound");
		// Unlike GameRestart, the totals are reset before the one-second wait.
		GameScore = 0;
		GameDistance = 0;
		PlayerName = "Default";
		PlayerLives = 3;
		PlayerShield = 0;
		InCollision = 0;

		yield return new WaitForSeconds (1.0f);
		
		Application.LoadLevel ("Game");
		
		yield return null;	
	}

	public void OnLoadLoader() {
		StartCoroutine(LoadLoader());
	}

	IEnumerator LoadLoader() {
		AudioHelper.CreatePlayAudioObject (buttonSound, 1.0f, 1.0f, false, "GameButtonSound");
		GameScore = 0;
		GameDistance = 0;
		PlayerName = "Default";
		PlayerLives = 3;
		InCollision = 0;
		
		yield return new WaitForSeconds (1.0f);
		
		Application.LoadLevel ("Load");
		
		yield return null;	
	}

	public void OnLoadMenu() {
		StartCoroutine(LoadMenu());
	}

	IEnumerator LoadMenu() {
		AudioHelper.CreatePlayAudioObject (buttonSound, 1.0f, 1.0f, false, "GameButtonSound");		
		yield return new WaitForSeconds (1.0f);

		Application.LoadLevel ("Menu");
		
		yield return null;
	}

	public void OnLoadLeaderBoard() {
		StartCoroutine(LoadLeaderBoard());
	}

	IEnumerator LoadLeaderBoard() {
		AudioHelper.CreatePlayAudioObject (buttonSound, 1.0f, 1.0f, false, "GameButtonSound");
		MenuManager.didShowCoverScreen = true;

		yield return new WaitForSeconds (1.0f);
		
		Application.LoadLevel ("LeaderBoard");
		
		yield return null;
	}

	public void OnLoadCredits() {
		StartCoroutine(LoadCredits());
	}

	IEnumerator LoadCredits() {
		AudioHelper.CreatePlayAudioObject (buttonSound, 1.0f, 1.0f, false, "GameButtonSound");
		MenuManager.didShowCoverScreen = true;

		yield return new WaitForSeconds (1.0f);
		
		Application.LoadLevel ("Credits");		
		// The coroutine outlives the scene change because this object is never destroyed. It
		// returns to "Menu" 12 seconds after the credits load, if the credits are still showing.
		yield return new WaitForSeconds (12.0f);
		if (Application.loadedLevelName == "Credits") {
			Application.LoadLevel ("Menu");		
		}
		
		yield return null;
	}

	#endregion OnLoadGame

	#region Switch

	/// <summary>
	/// Adds the delta for each GameScoreUpdate received while enabled.
	/// </summary>
	public void OnScoreUpdate(int amount) {
		GameScore += amount;
	}

	public void OnDistanceUpdate(int amount) {
		// An absolute reading, stored as is.
		GameDistance = amount;
	}

	public void OnLivesUpdate(int amount) {
		PlayerLives += amount;
		// 3 lives plus 1 stays 3; 1 minus 2 gives 0.
		PlayerLives = Mathf.Clamp (PlayerLives, 0, 3);
	}
	
	public void OnShieldUpdate(int amount) {
		PlayerShield += amount;
		// The shield count stays within 0..4, so 4 plus 1 stays 4.
		PlayerShield = Mathf.Clamp (PlayerShield, 0, 4);
	}

	public void OnPause() {
		GamePaused = true;
		// With timeScale at 0, coroutines waiting on WaitForSeconds stop advancing, so a pending
		// scene load and GUIManager's message and lives animations wait for OnUnPause;
		// GUIManager's score animation waits on WaitForEndOfFrame and keeps running.
		Time.timeScale = 0;
	}	
	
	public void OnUnPause() {
		GamePaused = false;
		Time.timeScale = 1;
	}
	#endregion Switch
}
