/*
 * Turns a UI button press into a game event, choosing the event from the ButtonType set on the
 * button. Most cases just fire one GameEventManager trigger. MENU and SCORES first set PlayerLives
 * to 0. PAUSE also sets up a message object found by tag. AUDIOTOGGLE switches the game music
 * volume directly.
 */
using UnityEngine;

public class GameButton : MonoBehaviour
{
    public enum ButtonType
    {
        /// <summary>
        /// WEAPONSELECT has no case in OnClick, so a button of that type does nothing when clicked.
        /// </summary>
        PLAY, PAUSE, MENU, SCORES, SCORESRESET, NEXT, PREVIOUS, LEVELSELECT, WEAPONSELECT,
        HELP, CREDITS, AUDIOTOGGLE, RESTART, POPUPMENU
    };

    public ButtonType bType;    

    public void OnClick()
    {
        switch (bType)
        {
            case ButtonType.PLAY:
                GameEventManager.TriggerGameStart();
                break;
            case ButtonType.RESTART:
                GameEventManager.TriggerGameRestart();
                break;
            case ButtonType.PAUSE:
                // This looks up the object tagged PauseMessage on every click. The paused state is
                // read before the pause or unpause event fires, so the branch describes the state
                // being left.
                GameObject pauseMessage = GameObject.FindGameObjectWithTag("PauseMessage");
                if (GameManager.Instance.GamePaused)
                {                                   
                    NGUIHelper.OnUILabelSetText(pauseMessage, "Game Paused!");
                    // When already paused, the label is tweened to (0, 500) and the game is
                    // unpaused. The label text is set the same way in both branches.
                    NGUIHelper.OnUITweenPosition(pauseMessage, 0f, new Vector2(0f, 500f), new Vector2(0f, 500f), -1f);                    
                    GameEventManager.TriggerGameUnPause();
                }
                else
                {
                    NGUIHelper.OnUILabelSetText(pauseMessage, "Game Paused!");
                    // When not paused, the label is tweened to the origin and then the pause event
                    // is triggered.
                    NGUIHelper.OnUITweenPosition(pauseMessage, 0f, new Vector2(0f, 0f), new Vector2(0f, 0f), -1f);                    
                    GameEventManager.TriggerGamePause();
                }
                break;
            case ButtonType.MENU:
                // Lives are set to zero before the menu event, so code that checks PlayerLives,
                // such as Ship and Weapon, stops moving and firing.
                GameManager.Instance.PlayerLives = 0;
                GameEventManager.TriggerGameMenu();
                break;
            case ButtonType.POPUPMENU:
                GameEventManager.TriggerGamePopupMenu();
                break;
            case ButtonType.SCORES:
                // This uses the same lives reset as MENU, here before showing the leaderboard.
                GameManager.Instance.PlayerLives = 0;
                GameEventManager.TriggerGameLeaderBoard();
                break;
            case ButtonType.SCORESRESET:
                GameEventManager.TriggerScoreReset();
                break;
            case ButtonType.NEXT:
                GameEventManager.TriggerGameLevelNext();
                break;
            case ButtonType.PREVIOUS:
                GameEventManager.TriggerGameLevelPrevious();
                break;
            case ButtonType.LEVELSELECT:
                GameEventManager.TriggerGameLevelSelect();
                break;
            case ButtonType.HELP:
                GameEventManager.TriggerGameHelp();
                break;
            case ButtonType.CREDITS:
                GameEventManager.TriggerGameCredits();
                break;
            case ButtonType.AUDIOTOGGLE:
                if (GameControl.gameMusicObject != null)
                {
                    // The volume is a hard toggle. Any volume above zero, such as 0.6, becomes 0,
                    // and 0 becomes 1, so an earlier faded level is not restored.
                    GameControl.gameMusicObject.GetComponent<AudioSource>().volume = (GameControl.gameMusicObject.GetComponent<AudioSource>().volume > 0) ? 0f : 1f;
                }                
                break;
        }
    }    
}
