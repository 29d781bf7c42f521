using UnityEngine;
using System.Collections;

public class LeaderBoard : MonoBehaviour 
{
    public GameObject		txtSTitle;		// high score title
    public UILabel[]		txtSNames;		// list of player names
    public UILabel[]		txtSScores;		// list of player scores


	/// <summary>
	/// Subscribes OnScoreReset() to the score reset event
	/// </summary>
    void OnEnable()
    {
        GameEventManager.ScoreReset += OnScoreReset;
    }

	/// <summary>
	/// Unsubscribes OnScoreReset() from the score reset event
	/// </summary>
    void OnDisable()
    {
        GameEventManager.ScoreReset -= OnScoreReset;
    }

	/// <summary>
	/// Initialization
	/// </summary>
	void Start () 
	{
		// Only the points table is shown. In distance mode the labels keep their scene values.
		string[]	highScoreName = new string[GameManager.Instance.MaxScoreEntries];
		int[]		highScoreValue = new int[GameManager.Instance.MaxScoreEntries];
		
		if (GameManager.Instance.gMode == GameManager.GameMode.POINTS)
		{	// read in player preference high scores into temporary hold
			for(int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
			{
				highScoreName[i] = PlayerPrefs.GetString("sName" + i);
				highScoreValue[i] = PlayerPrefs.GetInt("sScore" + i);
			}
			
			// update the leaderboard UINgui components with the player scores
			for(int i = 0; i < GameManager.Instance.MaxScoreEntries; i++)
			{
				// Assumes txtSNames and txtSScores hold at least MaxScoreEntries labels each.
				txtSNames[i].text = highScoreName[i];
				txtSScores[i].text = highScoreValue[i].ToString("f0");
			}
		}
	}

	/// <summary>
	/// Resets the score in response the the reset score event being fired off
	/// </summary>
    public void OnScoreReset()
    {
        StartCoroutine(ScoreReset());
    }

	/// <summary>
	/// Corourtine resets the leaderboard entries and saved scores to their defaults
	/// </summary>
    IEnumerator ScoreReset()
    {
		AudioHelper.CreatePlayAudioObject(GameManager.Instance.buttonSound, 1, 1, false, "Game Button Sound");
        // The short delay lets the button sound play before the table is rewritten.
        yield return new WaitForSeconds(0.5f);

		if (GameManager.Instance.gMode == GameManager.GameMode.POINTS)
		{
			int i = 0;   

			while(i < GameManager.Instance.MaxScoreEntries)
			{
				// reset preference high scores to default
				txtSNames[i].text = "DEFAULT";
				txtSScores[i].text = "0";
				
				// save name and score to prefrences
				PlayerPrefs.SetString("sName" + i, txtSNames[i].text.ToLower());
				PlayerPrefs.SetInt("sScore" + i, int.Parse(txtSScores[i].text));
				
				i++;
			}
		}
   }
}
