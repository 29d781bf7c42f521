/*
 * Acts as a static event hub: a script raises a game-wide signal by calling a Trigger method, and
 * every component subscribed to the matching event runs its handler synchronously, in subscription
 * order, before the call returns. Parameterless events carry state and scene changes. ScoreEvent
 * events carry one integer whose meaning each handler decides: the shown handlers add it for
 * score, lives, time, coins and cargo but store it as is for distance. Each Trigger checks for
 * null first, because an event with no subscribers is null and invoking it would throw.
 * Subscribers must remove their own handlers, since a static event keeps them referenced.
 */
using UnityEngine;


public static class GameEventManager {	
	
	/// <summary>
	/// Signature for events that carry no data.
	/// </summary>
	public delegate void GameEvent();
	public delegate void MusicEvent(AudioSource source, AudioClip clip, float duration, bool loop);
	public delegate void SoundEvent(AudioClip clip, Vector3 pos);
	/// <summary>
	/// Signature for the monitor events; the int is a change or an absolute value, depending on the
	/// handler.
	/// </summary>
	public delegate void ScoreEvent(int amount);
	
	// Game
	public static event GameEvent GameLoad;
	public static event GameEvent GameIntro;
	public static event GameEvent GameStart;
	public static event GameEvent GameMenu;
	/// <summary>
	/// GUIManager's OnPopupMenu subscribes, and each raise slides the popup to its other position.
	/// </summary>
	public static event GameEvent GamePopupMenu;
	public static event GameEvent GameHelp;
	public static event GameEvent GameOptions;
	public static event GameEvent GameCredits;
	public static event GameEvent GamePause;
	public static event GameEvent GameUnPause;
	/// <summary>
	/// GUIManager subscribes and drops in its game over message.
	/// </summary>
	public static event GameEvent GameOver;
	public static event GameEvent GameWon;
	/// <summary>
	/// One raise reaches both GUIManager, which clears the HUD at once, and GameManager, which
	/// reloads the Game scene a second later.
	/// </summary>
	public static event GameEvent GameRestart;
	public static event GameEvent GameReset;

	public static event GameEvent GameLeaderBoard;
	public static event GameEvent GameHighScores;
	public static event GameEvent GameLevelSelect;
	public static event GameEvent GameLevelNext;
	public static event GameEvent GameLevelPrevious;
	public static event GameEvent GamePickupAction;

	public static event GameEvent ScoreReset;
	public static event GameEvent ScoreSave;
	
	// Enemy Entity Events
	public static event GameEvent EntitySpawn;
	public static event GameEvent EntityIdle;
	public static event GameEvent EntityDamage;
	public static event GameEvent EntityDeath;
	public static event GameEvent EntityTaunt;
	public static event GameEvent EntityAttack;

	//Monitors
	public static event ScoreEvent GameScoreUpdate;
	/// <summary>
	/// Both shown subscribers store this value directly, so callers pass the current distance
	/// rather than a change.
	/// </summary>
	public static event ScoreEvent GameDistanceUpdate;
	public static event ScoreEvent GameLevelUpdate;
	public static event ScoreEvent GameZonesUpdate;		
	public static event ScoreEvent GameWavesUpdate;
	/// <summary>
	/// Both shown handlers clamp their running totals to 0..3.
	/// </summary>
	public static event ScoreEvent GameLivesUpdate;
	public static event ScoreEvent GameTriesUpdate;
	public static event ScoreEvent GameIconsUpdate;
	/// <summary>
	/// GUIManager adds the amount to its seconds and keeps the total within 0..720.
	/// </summary>
	public static event ScoreEvent GameTimesUpdate;
	public static event ScoreEvent GameCoinsUpdate;
	public static event ScoreEvent GameCargoUpdate;
	public static event ScoreEvent GameCargoMaxUpdate;

	//To trigger game and events
	//NGUI Menu Buttons, Monitors
	//GameManager subscribes
	//GUIManager subscribes




	// Game Conditions
	public static void TriggerGameLoad() {
		// Every Trigger method has this shape; if one handler throws, handlers subscribed after it
		// do not run for that raise.
		if (GameLoad != null) {
			GameLoad ();
		}
	}
	
	public static void TriggerGameIntro() {
		if (GameIntro != null) {
			GameIntro ();
		}
	}
	
	public static void TriggerGameStart() {
		if (GameStart != null) {
			GameStart ();
		}
	}	
	
	public static void TriggerGameOptions() {
		if (GameOptions != null) {
			GameOptions ();
		}		
	}
	
	public static void TriggerGameCredits() {	
		if (GameCredits != null) {
			GameCredits ();
		}
	}

	public static void TriggerGamePause() {
		if (GamePause != null) {
			GamePause ();
		}
	}
	
	public static void TriggerGameUnPause() {
		if (GameUnPause != null) {
			GameUnPause ();
		}
	}

	public static void TriggerGameOver() {
	if (GameOver != null) {
		GameOver ();
		}
	}
	
	public static void TriggerGameWon() {
		if (GameWon != null) {
			GameWon ();
		}
	}
	
	public static void TriggerGameRestart() {
		if (GameRestart != null) {
			GameRestart ();
		}		
	}
	
	public static void TriggerGameReset() {
		if (GameReset != null) {
			GameReset ();
		}
	}
	
	public static void TriggerGameLeaderBoard() {
		if (GameLeaderBoard != null) {
			GameLeaderBoard ();
		}
	}
	
	public static void TriggerGameHighScores() {	
		if (GameHighScores != null) {
			GameHighScores ();
		}
	}
	
	/// <summary>
	/// Raised from GameManager.Start when skipLoadScreens is set; GameManager's own OnLoadMenu then
	/// loads the Menu scene after one second.
	/// </summary>
	public static void TriggerGameMenu() {
		if(GameMenu != null) {
			GameMenu ();
		}
	}

	public static void TriggerGamePopupMenu() {
		if(GamePopupMenu != null) {
			GamePopupMenu ();
		}
	}


	public static void TriggerGameHelp() {
		if (GameHelp != null) {
			GameHelp ();
		}
	}

	public static void TriggerGameLevelSelect() {
		if (GameLevelSelect != null) {
			GameLevelSelect ();
		}
	}

	public static void TriggerGameLevelNext() {
		if (GameLevelNext != null) {
			GameLevelNext ();
		}
	}

	public static void TriggerGameLevelPrevious() {
		if (GameLevelPrevious != null) {
			GameLevelPrevious ();
		}
	}

	public static void TriggerGamePickupAction() {
		if (GamePickupAction != null) {
			GamePickupAction ();
		}
	}

	/// <summary>
	/// Called once per score change; each call starts a new animation coroutine in GUIManager.
	/// </summary>
	public static void TriggerGameScoreUpdate(int amount) {
		if (GameScoreUpdate != null) {
			GameScoreUpdate (amount);
		}
	}
	
	public static void TriggerGameDistanceUpdate(int amount) {
		if (GameDistanceUpdate != null) {
			GameDistanceUpdate (amount);
		}
	}
	
	public static void TriggerGameLevelUpdate(int amount) {
		if (GameLevelUpdate != null) {
			GameLevelUpdate (amount);
		}
	}

	public static void TriggerGameTriesUpdate(int amount) {
		if (GameTriesUpdate != null) {
			GameTriesUpdate (amount);
		}
	}

	/// <summary>
	/// A change in lives; GUIManager records the old count so that OnAnimateLives can blink the
	/// difference.
	/// </summary>
	public static void TriggerGameLivesUpdate(int amount) {	
		if (GameLivesUpdate != null) {
			GameLivesUpdate (amount);
		}
	}
	
	public static void TriggerGameIconsUpdate(int amount) {
		if (GameIconsUpdate != null) {
			GameIconsUpdate (amount);
		}
	}
	
	/// <summary>
	/// Seconds to add; a negative amount subtracts, though the HUD total stops at zero.
	/// </summary>
	public static void TriggerGameTimesUpdate(int amount) {
		if (GameTimesUpdate != null) {
			GameTimesUpdate (amount);
		}
	}

	public static void TriggerGameCoinsUpdate(int amount) {	
		if (GameCoinsUpdate != null) {
			GameCoinsUpdate (amount);
		}
	}
	
	public static void TriggerGameZonesUpdate(int amount) {
		if (GameZonesUpdate != null) {
			GameZonesUpdate (amount);
		}
	}
	
	public static void TriggerGameWavesUpdate(int amount) {
		if (GameWavesUpdate != null) {
			GameWavesUpdate (amount);
		}
	}
	
	public static void TriggerGameCargoUpdate(int amount) {
		if (GameCargoUpdate != null) {
			GameCargoUpdate (amount);
		}
	}
	
	public static void TriggerGameCargoMaxUpdate(int amount) {
		if (GameCargoMaxUpdate != null) {
			GameCargoMaxUpdate (amount);
		}
	}

	public static void TriggerScoreReset() {
		if (ScoreReset != null) {
			ScoreReset ();
		}
	}
	
	public static void TriggerScoreSave() {
		if (ScoreSave != null) {
			ScoreSave ();
		}
	}

	public static void TriggerEntitySpawn() {
		if (EntitySpawn != null) {
			EntitySpawn ();
		}
	}
		
	public static void TriggerEntityDamage() {
		if (EntityDamage != null) {
			EntityDamage ();
		}
	}
	
	public static void TriggerEntityDeath() {
		if (EntityDeath != null) {
			EntityDeath ();
		}
	}
	
	public static void TriggerEntityTaunt() {
		if (EntityTaunt != null) {
			EntityTaunt ();
		}
	}

	public static void TriggerEntityIdle() {
		if (EntityIdle != null) {
			EntityIdle ();
		}
	}

	public static void TriggerEntityAttack() {
		if (EntityAttack != null) {
			EntityAttack ();
		}
	}
}
