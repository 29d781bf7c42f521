using UnityEngine;
using System.Collections;

/// <summary>
/// Responsible for the playablity elements which include
/// 1) Count Down animation
/// 2) Game Music playback
/// </summary>
public class GameControl : MonoBehaviour 
{
    public GameObject[]		countDown;		// count animation game objects
    public GameObject		pointsTitle;	// points game object
    public GameObject		points;			// points value game object

    /// <summary>
    /// Static, so a music object created in an earlier load is reused instead of being created
    /// twice.
    /// </summary>
    public static GameObject	gameMusicObject;	// gameMusicObject

    public Ship				ship;			// player ship
    float					tempVolume;		// temporary audio volume

	/// <summary>
	/// Initialization
	/// </summary>
	IEnumerator Start () 
    {
		// turn off the count down
        countDown[0].SetActive(false);
        countDown[1].SetActive(false);
        countDown[2].SetActive(false);

		// check if the game mode is point mode
        if (GameManager.Instance.gMode == GameManager.GameMode.POINTS)
		{
			// enable the points and title game object
	        pointsTitle.SetActive(true);
	        points.SetActive(true);
		}

		// if load music from global load level is vaild, fade it out and destroy it
        if(SceneLoader.loadMusicObject != null)	
		{
			// Fades the loading music from 0.6 to 0 over 2 seconds and destroys it once the fade
			// has finished.
			StartCoroutine(AudioHelper.FadeAudio(SceneLoader.loadMusicObject, 0.6f, 0, 2f, () =>
			{
                Destroy(SceneLoader.loadMusicObject.gameObject);
			})
			);
		}

		// If the game music object is invaild create it and fade in the audio
		if (gameMusicObject == null)
		{
        	// Starts the game music and fades it from 0 to 0.6 over 2 seconds.
        	gameMusicObject = AudioHelper.CreateGetPlayAudioObject(GameManager.Instance.gameMusic, 0.6f, 1, true, "GameMusicObject");
        	StartCoroutine(AudioHelper.FadeAudio(gameMusicObject, 0, 0.6f, 2f, () =>
			{
			})
			);
		}

		// Wait 2 seconds after intialization and setup of the game
        yield return new WaitForSeconds(2);

		// look-up player ship
        ship = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();

		// Count down 
		// start count down animation
        countDown[2].SetActive(true);
        // Each digit shrinks from double size to normal while fading out within 1 second, matching
        // the one-second waits.
        NGUIHelper.OnUITweenScale(countDown[2], 1f, new Vector2(2,2), new Vector2(1,1), -1);
        NGUIHelper.OnUITweenAlpha(countDown[2], 1f, 1, 0);

        AudioHelper.CreatePlayAudioObject(GameManager.Instance.countSound, 1, 1, false, "Count Down Sound");
        yield return new WaitForSeconds(1);		// wait a second

        countDown[1].SetActive(true);
        NGUIHelper.OnUITweenScale(countDown[1], 1f, new Vector2(2,2), new Vector2(1,1), -1);
        NGUIHelper.OnUITweenAlpha(countDown[1], 1f, 1, 0);

        AudioHelper.CreatePlayAudioObject(GameManager.Instance.countSound, 1, 1, false, "Count Down Sound");
        yield return new WaitForSeconds(1);		// wait a second
        
        countDown[0].SetActive(true);
        NGUIHelper.OnUITweenScale(countDown[0], 1f, new Vector2(2,2), new Vector2(1,1), -1);
        NGUIHelper.OnUITweenAlpha(countDown[0], 1f, 1, 0);

        AudioHelper.CreatePlayAudioObject(GameManager.Instance.countSound, 1, 1, false, "Count Down Sound");
        yield return new WaitForSeconds(1);		// wait a second

		// count down is now complete so disable the game objects
        countDown[0].SetActive(false);
        countDown[1].SetActive(false);
        countDown[2].SetActive(false);
        
		// setup common information
        GameManager.Instance.PlayerLives = 3;	// set player ship count to 3
        GameEventManager.TriggerGameLivesUpdate(GameManager.Instance.PlayerLives);	// update the ship count to all interested parties

		// set player ship to movement state so that the player can play
        ship.SetMovementState(true);
	}
   
	/// <summary>
	/// Toggles the audio volume modes between on and off, mute mode has pause in it so that
	/// we retain sound mode
	/// </summary>
    void ToggleAudioVolume()
    {
        if (gameMusicObject != null)
        {
            AudioSource musicSource = gameMusicObject.GetComponent<AudioSource>();
            // Remembers a nonzero volume so that unmuting restores it. Muting while already at 0
            // leaves the remembered value unchanged.
            if (musicSource.volume > 0)
            {
                tempVolume = musicSource.volume;
            }
            musicSource.volume = musicSource.volume > 0 ? 0 : tempVolume;
        }
    }
}
