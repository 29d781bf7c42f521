/*
 * Drives the player ship forward and handles its death and respawn. Update moves the ship along
 * its local z while startMovement is set and lives remain. It reports distance from the spawn
 * point and plays a new high score alert once. Death events start a coroutine that hides the ship
 * and takes a life. It then respawns the ship after set delays, or fires the game over events when
 * no lives are left. GridMove does the sideways steps, and Weapon reads startMovement to decide
 * when to fire.
 */
using UnityEngine;
using System.Collections;

public class Ship : MonoBehaviour
{
    public GameObject deathPrefab;
    public AudioClip deathSound;
    public AudioClip gameOverSound;

    public Transform spawnPosition;

    [HideInInspector]
    public bool startMovement;
    public MeshRenderer mRenderer;
    public GameObject leftFlames;
    public GameObject rightFlames;

    public GameObject shieldGOOn;
    public GameObject shieldGOOff;

    public float shipSpeed = 3f;

    private Transform tfm;
    private GridMove gMove;
    private GUIManager guiManager;
    private int tempScore;
    private bool displayBestScore;

    void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled ship gets no events.
        GameEventManager.EntityDeath += OnEntityDeath;
        GameEventManager.GamePopupMenu += OnPopupMenu;
    }

    void OnDisable()
    {
        GameEventManager.EntityDeath -= OnEntityDeath;
        GameEventManager.GamePopupMenu -= OnPopupMenu;
    }

    void Awake()
    {
        tfm = transform;
    }

    // Use this for initialization
    void Start()
    {
        gMove = gameObject.GetComponent<GridMove>();
        guiManager = GameObject.FindGameObjectWithTag("GUIManager").GetComponent<GUIManager>();

        shieldGOOn.SetActive(false);
        shieldGOOff.SetActive(false);
        displayBestScore = false;
        // If the key is missing, GetInt returns 0, and the high score alert in Update is then
        // skipped.
        tempScore = PlayerPrefs.GetInt("sScore0");

        if (GameManager.Instance.gSpeed == GameManager.GameSpeed.FAST)
        {
            // Only FAST changes the speed. Every other game speed keeps the value set in the
            // Inspector.
            shipSpeed = 6f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (startMovement && GameManager.Instance.PlayerLives != 0)
        {
            // play new score alert when we obtain a new best score
            if ((GameManager.Instance.gMode == GameManager.GameMode.POINTS) && (GameManager.Instance.GameScore > tempScore) && 
                (tempScore != 0) && (!displayBestScore))
            {
                displayBestScore = true;
                guiManager.OnAnimateGameMessage("New High Score!");                
                AudioHelper.CreatePlayAudioObject(GameManager.Instance.highScoreSound);
            }

            tfm.Translate(0, 0, shipSpeed * Time.deltaTime);
            // The distance is cut down to a whole number. For example, a ship at z = 52.7 with
            // spawn z = 40 reports 12.
            GameEventManager.TriggerGameDistanceUpdate((int)(tfm.position.z - spawnPosition.position.z));
        }
    }

    private void OnEntityDeath()
    {
        StartCoroutine(PlayerDeath());
    }

    public IEnumerator PlayerDeath()
    {
        // Popup colliders stay off for the whole death sequence. They come back on only after a
        // respawn, and not after game over.
        guiManager.SetPopupcollidersActive(false);
        // The life is taken first, so the check on PlayerLives after the wait already includes
        // this death.
        GameEventManager.TriggerGameLivesUpdate(-1);
        StartCoroutine(guiManager.OnAnimateLives(0.1f, 6));
        SetMovementState(false);
        iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("x", 0.3f, "time", 1f));
        gMove.doMovement = false;
        // Hiding the ship and turning off its collider, rather than deactivating it, keeps this
        // coroutine running and keeps the event handlers subscribed.
        collider.enabled = false;
        mRenderer.enabled = false;
        leftFlames.SetActive(false);
        rightFlames.SetActive(false);
        Instantiate(deathPrefab, tfm.position, Quaternion.identity);
        AudioHelper.CreatePlayAudioObject(deathSound, 0.5f, 1f, false, "Audio-ShipDestroy");                
        yield return new WaitForSeconds(2);
        
        if (GameManager.Instance.PlayerLives != 0)
        {            
            // The ship is moved back to spawn while it is still hidden. The short wait then places
            // the reset event on a later frame than the move.
            tfm.position = spawnPosition.position;
            yield return new WaitForSeconds(0.01f);
            GameEventManager.TriggerGameReset();
            collider.enabled = true;
            mRenderer.enabled = true;
            leftFlames.SetActive(true);
            rightFlames.SetActive(true);
            gMove.doMovement = true;
            // The ship is visible and can step sideways for two seconds before forward movement
            // and firing start again.
            yield return new WaitForSeconds(2);
            SetMovementState(true);
            guiManager.SetPopupcollidersActive(true);
            // InCollision is cleared last, once the ship is fully active again.
            GameManager.Instance.InCollision = 0;
        }
        else
        {
            GameEventManager.TriggerGameOver();
            GameEventManager.TriggerGameHighScores();
            AudioHelper.CreatePlayAudioObject(gameOverSound, 0.5f, 1f, false, "Audio-Game-Over");            
        }                    
    }

    // Set move state
    public void SetMovementState(bool doesMove)
    {
        startMovement = doesMove;
    }

    private void OnPopupMenu()
    {
        startMovement = !startMovement;
        // startMovement was already flipped on the line before, so this call keeps that new value.
        // Each popup event toggles movement on or off.
        SetMovementState(startMovement);
    }
}
