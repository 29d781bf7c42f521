using UnityEngine;

/// <summary>
/// Responsible for block defined properties and collision events betten block and player
/// </summary>
public class Block : MonoBehaviour 
{
    public GameObject		exploPrefab;				// explosion particle		
    public int				pointWorth;					// if point mode the point worth of the game object
    public GameObject		pointObj;					// point object
    public AudioClip		shieldSound;				// shield pick up sound
    public AudioClip		lifeSound;					// extra life pick up sound
    public AudioClip		bombSound;					// bomb death sound

    private GameObject		parentGUI;					// gui parent game object
    private Ship			playerShip;	    			// player ship
    private GUIManager		guiManager;					// gui manager

	/// <summary>
	/// Initialization
	/// </summary>
    void Start () 
	{	
        parentGUI = GameObject.FindGameObjectWithTag("GUIParent");
        guiManager = GameObject.FindGameObjectWithTag("GUIManager").GetComponent<GUIManager>();
        playerShip = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();
	}
	
	/// <summary>
	/// Collision being triggered when player gangs into game block
	/// </summary>
	void CollidedWithPlayer()
    {
        if (playerShip.shieldGOOn.activeSelf == true)
        {
			// Player has a shield so the collision should destoy the game block

			// Play shield down sound
	        AudioHelper.CreatePlayAudioObject(GameManager.Instance.shieldDownSound, 1, 1, false, "Audio-Shield Down");

			// Play block death sound
	        AudioHelper.CreatePlayAudioObject(GameManager.Instance.blockDeathSound, 1, 1, false, "Audio-BlockDestroy");

			// Blocks without a SplitMeshIntoTriangles component are destroyed outright instead of
			// shattering.
			if (GetComponent<SplitMeshIntoTriangles>()) 
			{
				StartCoroutine(GetComponent<SplitMeshIntoTriangles>().SplitMesh());
			}
			else
			{
				Destroy(this.gameObject);
			}

			// disable player to block collision box
            GameManager.Instance.InCollision = 0;


			// decrement player shield count
            GameManager.Instance.OnShieldUpdate(-1);

			// Shield state is checked after the decrement, so losing the last shield swaps to the
			// shield-off visual.
			if (GameManager.Instance.PlayerShield == 0)
			{
				// No more player shield count so disable player shield
                playerShip.shieldGOOn.SetActive(false);
				playerShip.shieldGOOff.SetActive(true);
			}
			else
			{
				// Player shield count is greater than zero so update it on the GUI
				guiManager.OnShieldUpdate(-1);
			}
        }
         else	// Player has no shield so destory the player
        {
            // With no shield, the block stays and only the death event fires.
            GameEventManager.TriggerEntityDeath();
        }
    }
	
	/// <summary>
	/// Collided with player shots
	/// </summary>
	void CollidedWithBullet()
	{
		// Destory the block collider
		Destroy(collider);

		// Play the block destruction sound effect
		AudioHelper.CreatePlayAudioObject(GameManager.Instance.blockDeathSound, 1, 1, false, "Audio-BlockDestroy");

		// Switch based on the bloc,k prefab being hit
		switch (gameObject.name)
		{
			// Prefab names carry the "(Clone)" suffix that Instantiate adds. Renaming a prefab or
			// a spawned object breaks these matches.
			case "Life(Clone)":	// Extra Ship block Add one to players ship count

                GameEventManager.TriggerGameLivesUpdate(1);
                StartCoroutine(guiManager.OnAnimateLives(0.1f, 6));

	        	AudioHelper.CreatePlayAudioObject(GameManager.Instance.extraLifeSound, 1, 1, false, "Audio-ExtraLife");
	        	AudioHelper.CreatePlayAudioObject(lifeSound, 1, 1, false, "Audio-ExtraLife");

        		// Assumes the life prefab has a SplitMeshIntoTriangles component. Without one,
        		// GetComponent returns null and this line throws.
        		StartCoroutine(GetComponent<SplitMeshIntoTriangles>().SplitMesh());
				break;
			case "Lightning(Clone)":	// Shield pickup block provides the player with a shield

	        	playerShip.shieldGOOn.SetActive(true);
	        	playerShip.shieldGOOff.SetActive(false);
	        	GameManager.Instance.OnShieldUpdate(1);

				// The first shield is shown by the ship's shield object, so the GUI counter
				// changes only from the second shield on.
				if (GameManager.Instance.PlayerShield > 1)
				{
					guiManager.OnShieldUpdate(1);
				}

            	Destroy(this.gameObject);

	        	AudioHelper.CreatePlayAudioObject(GameManager.Instance.shieldSound, 1, 1, false, "Audio-Shield Up");
	        	AudioHelper.CreatePlayAudioObject(shieldSound, 1, 1, false, "Audio-BlockDestroy");
				break;
			case "Bomb(Clone)":			// Bomb block destroys all blocks on the screen

				// The spawned big bomb reaches other blocks through their "BigBomb" trigger case.
				// The 0.25 upward offset lifts it slightly above this block.
				Instantiate(GameManager.Instance.bigBombPrefab, transform.position + Vector3.up * 0.25f, Quaternion.identity);

	        	AudioHelper.CreatePlayAudioObject(bombSound, 1, 1, false, "Audio-BlockDestroy");
        		
				Destroy(this.gameObject);
				break;
			case "Block0(Clone)":	// if the tranform name matches an obstacle block prefab destroy it
				BlockDestroyEffect();
				break;
			case "Block1(Clone)":
				BlockDestroyEffect();
				break;
			case "Block2(Clone)":
				BlockDestroyEffect();
				break;
			case "Block3(Clone)":
				BlockDestroyEffect();
				break;
		}
	}
	
	/// <summary>
	/// Blocks the destroy effect.
	/// </summary>
	void BlockDestroyEffect()
	{
	    StartCoroutine(GetComponent<SplitMeshIntoTriangles>().SplitMesh());

        if (GameManager.Instance.gMode == GameManager.GameMode.POINTS)
		{
            pointObj.SetActive(true);
            GameEventManager.TriggerGameScoreUpdate(pointWorth);
            // A block worth exactly 1000 points also plays the max-points sound.
            if (pointWorth == 1000)
            {
		        AudioHelper.CreatePlayAudioObject(GameManager.Instance.maxPointsSound, 1, 1, false, "Audio-MaxPoints");
            }
		}
	}
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter(Collider other)
	{
		// look for collision between player, bullets and block on the x and z plain
		switch (other.tag)
		{
			case "Player":	// Collision with player

                // Counts overlapping player contacts. Only the first contact resolves a hit, so
                // touching several colliders at once does not cost more than one shield or life.
                GameManager.Instance.InCollision = GameManager.Instance.InCollision + 1;

                if (GameManager.Instance.InCollision == 1)
                {
                    // InCollision is set back to 0 only on the shield path.
                    CollidedWithPlayer();		// Call CollidedWithPlayer() in response to the event
                }
				break;
			case "Bullet":	// Collision with player bullet
				// The whole bullet hierarchy is removed through its root, so one bullet hits only
				// one block.
				Destroy(other.transform.root.gameObject);
				CollidedWithBullet();		// Call CollidedWithBullet() in response to the event
				break;
			// The big bomb does not destroy the bomb object itself, so it can clear several
			// blocks.
			case "BigBomb": 
	        	CollidedWithBullet();
	        	// spawn explosion
	        	Instantiate(exploPrefab, transform.position, Quaternion.identity);
				break;
		}
	}
}
