using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Responsible for handling the procedural game play, this will create new freind or foes and power ups
/// </summary>
public class BlockManager : MonoBehaviour 
{
	public GameObject[]			blockPrefabs;				// list of all block prefabs
	public GameObject[]			pickupPrefabs;				// list of pickup commands like shield, life, and bomb
	public bool					drawDebugLine;				// draw debug line showing how this component moves the game floor

    /// <summary>
    /// Cached so per-frame code avoids repeated transform lookups.
    /// </summary>
    private Transform			tfm;                        // this transform
    private List<GameObject>	blocks;						// list of game play blocks
    private Transform[]			blockPositions;				// block position transforms
    private GameObject			levelManager;				// level manager game object
    private RaycastHit			hit;						// ray cast hit
    private Ship				ship;						// ship
    private bool				reset;						// is the component reseting the game blocks
    private Vector3				startPosition = Vector3.zero;	// start poisition of game floor

	/// <summary>
	/// Subscribes OnGameReset() the the game event
	/// </summary>
    void OnEnable()
    {
        GameEventManager.GameReset += OnGameReset;
    }

	/// <summary>
	/// Unsubscribes OnGameReset() from the game event
	/// </summary>
    void OnDisable()
    {
        GameEventManager.GameReset -= OnGameReset;
    }

	/// <summary>
	/// Intialization
	/// </summary>
    void Awake()
    {
        tfm = transform;
    }

	/// <summary>
	/// Setup game blocks
	/// </summary>
    void Start()
    {
        startPosition = tfm.localPosition;
        levelManager = GameObject.FindGameObjectWithTag("LevelManager");
        ship = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();

		// Allocate game block list
		blocks = new List<GameObject>();

		// Build the game blocks
        BuildGameBlocks();
    }

	/// <summary>
	/// Recycle() determines when to recycle game blocks, 
	/// based on a dynamic calculation and the postion of the floor and player ship
	/// </summary>
    void Update()
    {
		// calculate the deicmal distance between the player ship and the players floor mesh
        Vector3 blockDistance = (levelManager.transform.position - tfm.transform.position);
        // Recycles once the level manager is within 2 units of this floor along z. The reset flag
        // blocks repeat triggers until BuildGameBlocks clears it.
        if (ship.startMovement == true && reset == false && Mathf.Abs(blockDistance.z) < 2)
        {
			// distance less than two so recycle game blocks
			reset = true;	// flag for reset game block in update

			// recycle block at the new floor position
            RecycleBlocks(new Vector3(0, 0, 32 + tfm.localPosition.z));
        }
    }

	/// <summary>
	/// Responding to the game reset event
	/// </summary>
    void OnGameReset()
    {
		// recycle game blocks at the start floor position
        RecycleBlocks(startPosition);
    }

	/// <summary>
	/// Recycles the game blocks at a new floor posistion and games are built up
	/// </summary>
    /// <param name="floorPosition">Starting this floor position</param>
    void RecycleBlocks(Vector3 floorPosition)
    {
		// set game floor to new position
        tfm.localPosition = floorPosition;

		// destory all existing game blocks
        for (int i = 0; i < blocks.Count; i++ )
        {
            // Destroys pickups too, because they are also tracked in this list even though they
            // are parented to the root.
            Destroy(blocks[i]);
        }
        blocks.Clear();
        // Rebuilding clears the reset flag, which re-arms the recycle check in Update.
        BuildGameBlocks();			// build new game block
    }

	/// <summary>
	/// Randoms the indexes.
	/// </summary>
	/// <returns>The random indexes.</returns>
	/// <param name="totalIndexes">Total indexes.</param>
	/// <param name="ranList">Random list.</param>
	private int[] GetRandomIndexes(int totalIndexes, List<int> ranList)
	{
		// Draws without replacement, so every returned value is distinct. totalIndexes must not
		// exceed ranList.Count, or Random.Range returns 0 on an empty list and RemoveAt throws.
		// The passed list is consumed.
		int[] ret = new int[totalIndexes];

		for (int i = 0; i < totalIndexes; i++)
		{
			int index = Random.Range(0, ranList.Count);
			ret[i] = ranList[index];
			ranList.RemoveAt(index);
		}

		return (ret);
	}

	/// <summary>
	/// Builds the game block entries and determines what kind of blocks to use
	/// </summary>
    private void BuildGameBlocks()
    {

		List<int> randomList = new List<int>();
		// The seven lane x positions, 2 units apart, from -6 to 6.
		randomList.Add(-6);
		randomList.Add(-4);
		randomList.Add(-2);
		randomList.Add(0);
		randomList.Add(2);
		randomList.Add(4);
		randomList.Add(6);

		// Four distinct lanes are picked. At most four blocks are placed, so at least three of the
		// seven lanes always stay open.
		int[] lanesToBlock = GetRandomIndexes(4, randomList);


		int blockTotal = 0;
		if (GameManager.Instance.gDifficulty == GameManager.GameDifficulty.EASY)
		{
			// EASY uses only the first three chosen lanes.
			blockTotal = 3;
		}
		else
		{
			blockTotal = 4;
		}


		// Add obstacles down in the ground for the player to dodge, only add a few objects down the ground path
        for (int i = 0; i < blockTotal; i++)
        {
            // Bands of Random.value give these chances: shield 1%, bomb 3%, life 2%, hard 14%,
            // medium 25%, soft 15%, other soft 40%. Reordering the branches changes these chances.
            float objValue = Random.value;
            if (objValue >= 0.99f)	// small chance to produce a shield pickup object
            {
                GameObject lightBlock = Instantiate(pickupPrefabs[2], new Vector3(lanesToBlock[i], 0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
                if (lightBlock != null)
                {
                    // Pickups are parented to the scene root rather than to this floor, so moving
                    // the floor does not carry them along.
                    lightBlock.transform.parent = tfm.root;
                    blocks.Add(lightBlock);
                }
            }
            else if (objValue >= 0.96f)	// small chance to produce a bomb pickup object
            {
                GameObject bombBlock = Instantiate(pickupPrefabs[1], new Vector3(lanesToBlock[i], 0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
                if (bombBlock != null)
                {
                    bombBlock.transform.parent = tfm.root;
                    blocks.Add(bombBlock);
                }
            }
            else if (objValue >= 0.94f)	// small chance to produce a ship pickup object
            {
                GameObject lifeBlock = Instantiate(pickupPrefabs[0], new Vector3(lanesToBlock[i], 0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
                if (lifeBlock != null)
                {
                    lifeBlock.transform.parent = tfm.root;
                    blocks.Add(lifeBlock);
                }
            }
            else if (objValue >= 0.8)	// slim chance tp produce a hard block
            {
                GameObject blk = Instantiate(blockPrefabs[3], new Vector3(lanesToBlock[i], 0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
                if (blk != null)
                {
                    // Obstacle blocks are parented to the floor so they move with it.
                    blk.transform.parent = tfm;
                    blocks.Add(blk);
                }
            }
            else if (objValue >= 0.55f)	// good chance to produce a medium block		
            {
                GameObject blk = Instantiate(blockPrefabs[2], new Vector3(lanesToBlock[i], 0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
                if (blk != null)
                {
                    blk.transform.parent = tfm;
                    blocks.Add(blk);
                }
            }
            else if (objValue >= 0.4)	// produce a soft block
            {
                GameObject blk = Instantiate(blockPrefabs[1], new Vector3(lanesToBlock[i], 0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
                if (blk != null)
                {
                    blk.transform.parent = tfm;
                    blocks.Add(blk);
                }
            }
            else	// produce other soft blocks
            {
                GameObject blk = Instantiate(blockPrefabs[0], new Vector3(lanesToBlock[i], 0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
                if (blk != null)
                {
                    blk.transform.parent = tfm;
                    blocks.Add(blk);
                }
            }
        }

        // Cleared only after the new blocks exist, so Update cannot start a second recycle partway
        // through.
        reset = false;		// reset the block recycle flag
    }
}
