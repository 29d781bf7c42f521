using UnityEngine;
using System.Collections;

public class HighScore : MonoBehaviour 
{
  	public UIInput			input;			// NGUI input name component
  	public bool				inputDone;      // is input complete

	/// <summary>
	/// Subscribe OnLoadHighScores() to the GameHighScore event
	/// </summary>
    void OnEnable()
    {
        GameEventManager.GameHighScores += OnLoadHighScores;
    }

	/// <summary>
	/// Unsubscribe OnLoadHighScores() from the GameHighScore event
	/// </summary>
    void OnDisable()
    {
        GameEventManager.GameHighScores -= OnLoadHighScores;
    }

    /// <summary>
    /// Player is submitting the high score from the control the player used
    /// PC - Mouse
    /// MOBILE - Touch Panel
    /// </summary>
    public void OnSubmit()
    {
		// set the player name to the component's input value which is the players name
        GameManager.Instance.PlayerName = input.value;
        
		// if name is empty default name to 'Default'
        if (GameManager.Instance.PlayerName == string.Empty)
        {
            // An empty name is stored as "Default".
            GameManager.Instance.PlayerName = "Default";
        }

		// check if the game is in point mode whch means the score is actual points
        if (GameManager.Instance.gMode == GameManager.GameMode.POINTS)
        {
            SubmitHighScore();		// submit the high score
        }
		else if (GameManager.Instance.gMode == GameManager.GameMode.METERS)
        {
            SubmitHighDistance();	// submit the high distance
        }
    
		// slide name input off screen
        NGUIHelper.OnUITweenPosition(input.gameObject, 0.5f, new Vector2(-200, 75), new Vector2(-200, 550), -10 );
        // turn back on the GUI popup
		GameEventManager.TriggerGamePopupMenu();
    }
    
    /// <summary>
    /// Responding to the game event when the game is over and stats are available
    /// </summary>
    public void OnLoadHighScores()
    {
        StartCoroutine(LoadScores());
    }

	/// <summary>
	/// Callback to drive when to show input and other relevant game over information
	/// </summary>
    IEnumerator LoadScores()
    {
        // Waits 1 second before the name input slides in.
        yield return new WaitForSeconds(1);
        // slide name input onto screen ready to accept player name
        NGUIHelper.OnUITweenPosition(input.gameObject, 0.5f, new Vector2(-200, 550), new Vector2(-200, 75), -10 );
    }

	/// <summary>
	/// Determins when the player has imporved their or should bump out a lower player and set their scores to the player preferences
	/// </summary>
    void SubmitHighDistance()
    {
		// allocate temporary string array for storing scores and player names
        string[] hScoreName = new string[GameManager.Instance.MaxScoreEntries];
        // Distance entries use the "dName"/"dScore" keys, separate from the points table. Unset
        // keys read as empty string and 0.
        int[] hScoreValue = new int[GameManager.Instance.MaxScoreEntries];
        int gDistance = GameManager.Instance.GameDistance;

		// load current player high scores into the temporary store
        for (int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
        {
            hScoreName[i] = PlayerPrefs.GetString("dName" + i);
            hScoreValue[i] = PlayerPrefs.GetInt("dScore" + i);
        }

		// allocte a new extended storage container for the current player high scores
        string[] addScoreName = new string[GameManager.Instance.MaxScoreEntries + 1];
        int[] addScoreValue = new int[GameManager.Instance.MaxScoreEntries + 1];
        bool placed = false;

		// loop through all player high scores
        for (int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
        {
			// check if incoming player score is less than bottom of high score list
            if (hScoreValue[i] > gDistance)
            {
				// fill in the extended container with the current high score
                addScoreName[i] = hScoreName[i];
                addScoreValue[i] = hScoreValue[i];
            }
            else
            {
				// place incomimg player to its new spot on the high score list
                if (hScoreValue[i] <= gDistance && !placed)
                {
                    addScoreName[i] = GameManager.Instance.PlayerName;
                    addScoreValue[i] = gDistance;
                    placed = true;
                }

				// bump the player from their previous spot to a lower spot on the high score list
                addScoreName[i + 1] = hScoreName[i];
                addScoreValue[i + 1] = hScoreValue[i];
            }
        }

		// save the player high scores from the extended container
        for(int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
        {
            hScoreName[i] = addScoreName[i];
            hScoreValue[i] = addScoreValue[i];

            PlayerPrefs.SetString("dName" + i, hScoreName [i]);
            PlayerPrefs.SetInt("dScore" + i, hScoreValue [i]);
        }
    }

	/// <summary>
	/// Determins when the player has imporved their or should bump out a lower player and set their scores to the player preferences
	/// </summary>
    void SubmitHighScore()
    {
        // allocate temporary string array for storing scores and player names
        string[] hScoreName = new string[GameManager.Instance.MaxScoreEntries];
        // Same insertion as SubmitHighDistance, using the "sName"/"sScore" keys and the game
        // score.
        int[] hScoreValue = new int[GameManager.Instance.MaxScoreEntries];
        int gPoints = GameManager.Instance.GameScore;
        
		// load current player high scores into the temporary store
        for (int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
        {
            hScoreName[i] = PlayerPrefs.GetString("sName" + i);
            hScoreValue[i] = PlayerPrefs.GetInt("sScore" + i);
        }

		// allocte a new extended storage container for the current player high scores
        string[] addScoreName = new string[GameManager.Instance.MaxScoreEntries + 1];
        int[] addScoreValue = new int[GameManager.Instance.MaxScoreEntries + 1];
        bool placed = false;

		// loop through all player high scores
        for (int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
        {
			// check if incoming player score is less than bottom of high score list
            if (hScoreValue[i] > gPoints)
            {
				// fill in the extended container with the current high score
                addScoreName[i] = hScoreName[i];
                addScoreValue[i] = hScoreValue[i];
            }
            else
            {
				// place incomimg player to its new spot on the high score list
                if (hScoreValue[i] <= gPoints && !placed)
                {
                    addScoreName[i] = GameManager.Instance.PlayerName;
                    addScoreValue[i] = gPoints;
                    placed = true;
                }

				// bump the player from their previous spot to a lower spot on the high score list
                addScoreName[i + 1] = hScoreName[i];
                addScoreValue[i + 1] = hScoreValue[i];
            }
        }

		// save the player high scores from the extended container
        for (int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
        {
            hScoreName[i] = addScoreName[i];
            hScoreValue[i] = addScoreValue[i];

            PlayerPrefs.SetString("sName" + i, hScoreName[i]);
            PlayerPrefs.SetInt("sScore" + i, hScoreValue[i]);
        }
    }
}
