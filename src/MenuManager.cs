/*
 * Sets up the main menu scene and handles its buttons. On start it may remove the cover screen,
 * fades out and destroys any game or loader music left over, and starts persistent looping menu
 * music only if none exists yet. Most buttons play a click sound before acting.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour
{
    private GameObject coverScreen;
    public static GameObject menuMusicObject = null;
    public static bool didShowCoverScreen;

    void Start()
    {
        coverScreen = GameObject.FindGameObjectWithTag("CoverScreen");
        // The flag is static, so it keeps its value across scene loads for as long as the app
        // runs.
        if (didShowCoverScreen)
        {
            Destroy(coverScreen);
        }

        // fade music out if game music object exists in scene
        if (GameControl.gameMusicObject != null)
        {
            // fadeSpeed 2 means t goes up by deltaTime/2 each frame, so the fade from 0.6 to 0
            // takes about two seconds before the object is destroyed.
            StartCoroutine(AudioHelper.FadeAudio(GameControl.gameMusicObject, 0.6f, 0f, 2f, () =>
            {
                Destroy(GameControl.gameMusicObject.gameObject);
            }));
        }
        // fade music out if scene loader load music object exists
        if (SceneLoader.loadMusicObject != null)
        {
            StartCoroutine(AudioHelper.FadeAudio(SceneLoader.loadMusicObject, 0.6f, 0f, 2f, () =>
            {
                Destroy(SceneLoader.loadMusicObject.gameObject);
            }));
        }
        // The music object gets DoNotDestroy and is held in a static field, so returning to this
        // scene does not start a second copy.
        if (menuMusicObject == null)
        {
            // The volume 0 passed here becomes 1 inside CreateGetPlayAudioObject, but the fade
            // below sets it to 0 on its first frame and brings it up to 0.6.
            menuMusicObject = AudioHelper.CreateGetPlayAudioObject(GameManager.Instance.menuMusic, 0f, 1f, true, "MenuMusicObject");
            StartCoroutine(AudioHelper.FadeAudio(menuMusicObject, 0f, 0.6f, 2f, () => { }));
        }
    }

    public void OnClickPlay()
    {
        AudioHelper.CreatePlayAudioObject(GameManager.Instance.buttonSound);
        GameManager.Instance.OnLoadGame();
    }

    public void OnClickCredits()
    {
        AudioHelper.CreatePlayAudioObject(GameManager.Instance.buttonSound);        
        // The one-second delay in LoadLevelAfterClick lets the click sound play. That sound object
        // has no DoNotDestroy, so a scene load would remove it.
        StartCoroutine(LoadLevelAfterClick("Credits"));
    }

    public void OnClickLeaderBoard()
    {
        AudioHelper.CreatePlayAudioObject(GameManager.Instance.buttonSound);
        StartCoroutine(LoadLevelAfterClick("LeaderBoard"));
    }

    public void OnClickedMoreApps()
    {
        // This passes the click straight on to C_HUDStore.I and plays no button sound.
        C_HUDStore.I.OnClickedAndroidStore();
    }

    public void OnClickedRateGame()
    {
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.obtavik.blastrunner");
    }

    public void OnClickedQuit()
    {
        Application.Quit();
    }

    private IEnumerator LoadLevelAfterClick(string levelName)
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(levelName);
    }
}
