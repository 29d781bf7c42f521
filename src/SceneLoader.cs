using UnityEngine;
using System.Collections;

/// <summary>
/// Responsible for loading start up level and resource management of local and pre-requestable assets
/// </summary>
public class SceneLoader : MonoBehaviour 
{
    public float			sliderDuration = 12f;		// slider duration before continuing
    public UISlider			progressBar;				// ngui progress bar
    public UILabel			progressBarPercent;			// text progress value as percentage
    public GameObject		playButton;					// play button
    /// <summary>
    /// Static, so GameControl can fade out this music after the scene changes.
    /// </summary>
    public static GameObject loadMusicObject;			// game loading music gameobject

    private float			progress;					// accumulated progress value
    private float			startTime;					// start time for pre-request assets
    private GameObject		coverScreen;				// initial cover screen for loading
	
	/// <summary>
	/// Initialization
	/// </summary>
	IEnumerator Start () 
    {
		// disable play button until loading is complete
        playButton.SetActive(false);

		// reset progress bar to zero
        progressBar.value = 0;

		// look up cover screen
        coverScreen = GameObject.FindGameObjectWithTag("CoverScreen");

		// if menu music object is valid fade the sound out and then destory it
        if (MenuManager.menuMusicObject != null)
        {
			// Fades the menu music from 0.6 to 0 over 2 seconds and destroys it after the fade.
			StartCoroutine(AudioHelper.FadeAudio(MenuManager.menuMusicObject, 0.6f, 0f, 2f, () =>
        	{
            	Destroy(MenuManager.menuMusicObject.gameObject);
			})
			);
        }

		// if load music object is invalid create it
        if (loadMusicObject == null)
        {
			loadMusicObject = AudioHelper.CreateGetPlayAudioObject(GameManager.Instance.introMusic, 0f, 1f, true, "LoadMusicObject");
			StartCoroutine(AudioHelper.FadeAudio(loadMusicObject, 0, 0.6f, 2f, () =>
        	{
        	})
			);
		}

		// wait a couple of seconds to allow everything to initialize
        yield return new WaitForSeconds(2);

		// start progress bar slide
        startTime = Time.time;
        while (true)
        {
            sliderDuration = 0;
			
			// slider progress update is set at a random time
            sliderDuration = Random.Range(62, 124);

			// smoothly step the progress bar update
            float t = (Time.time - startTime) / sliderDuration;
            progress = Mathf.SmoothStep(progress, 1.0f, t);

			// update the slider value
            progressBar.value = progress;
			
			// update the progress bar text
            progressBarPercent.text = Mathf.Round((progressBar.value * 100)).ToString() + " %";

			// check if the progress bar is complete
            if (progressBar.value >= 0.99f)
                break;
			
			// wait until end of frame before doing anything else
            yield return new WaitForEndOfFrame();
        }

		// set progress bar to full value
        progressBar.value = 1.0f;
		
		// update the progress bar percentage text
        progressBarPercent.text = "100 %";

		// progress bar is complete so act on it
        OnSliderComplete();
    }
    
	/// <summary>
	/// Handles the behavior when the slider progress is complete
	/// </summary>
    public void OnSliderComplete()
    {
		// enable the play button game object
        playButton.SetActive(true);
    }

	/// <summary>
	/// Raises the click play game event (NGUI hook method).
	/// </summary>
    public void OnClickPlayGame()
    {
		// play button is clicked so play the audio sound
        AudioHelper.CreatePlayAudioObject(GameManager.Instance.buttonSound);
        // Hidden at once so a second click cannot start another transition.
        playButton.SetActive(false);		// turn off the play button
		
		// Start pending transition visual cues
        StartCoroutine(ClickPlayGame());
    }

    IEnumerator ClickPlayGame()
    {
		// fade out the cover screen when the play button is clicked
        NGUIHelper.OnUITweenAlpha(coverScreen, 2, 0, 1f);

		// wait until the cover screen is complete
        yield return new WaitForSeconds(3);
		
		// load the main menu level
        Application.LoadLevel("Menu");
    }
}
