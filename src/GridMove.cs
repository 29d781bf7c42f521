/*
 * Moves the player one grid cell sideways at a time, using keyboard axis input or touch buttons.
 * Update reads input only while no move is running, and starts the move coroutine. The coroutine
 * lerps to the next cell, plays a roll animation and then clears isMoving so the next input is
 * accepted. Movement stops at x = ±6, which is three cells of size 2.
 */
using UnityEngine;
using System;
using System.Collections;

class GridMove : MonoBehaviour
{
    enum Orientation { Horizontal, Vertical };
    /// <summary>
    /// Neither field is assigned here, so gridOrientation keeps its default of Horizontal and
    /// allowDiagonals keeps false.
    /// </summary>
    Orientation gridOrientation;
    bool allowDiagonals;
    [HideInInspector]
    public bool doMovement = true;
    [HideInInspector]
    public Vector2 input;
    [HideInInspector]
    public bool isMoving;

    private Vector3 startPosition;
    private Vector3 endPosition;
    private float t;
    private float factor;
    private float touchDirection;
    private float moveSpeed = 3f;
    private float gridSize = 2f;
    private bool correctDiagonalSpeed = true;
    public AnimationClip moveLeftClip, moveRightClip;
    private Animation aComponent;

    void Start()
    {

        // Speed depends on the game speed chosen. NORMAL gives 3 and FAST gives 5. Any other value
        // keeps the initial 3.
        if (GameManager.Instance.gSpeed == GameManager.GameSpeed.NORMAL)
        {
            moveSpeed = 3f;
        }
        if ( GameManager.Instance.gSpeed == GameManager.GameSpeed.FAST) 
        {
            moveSpeed = 5f;
        }
        aComponent = GetComponent<Animation>();		
		// These two states must exist on the Animation component, or the indexer returns null and
		// this line throws.
		aComponent["ShipRollLeft"].speed = 2f;		
		aComponent["ShipRollRight"].speed = 2f;
    }

    public void Update()
    {
        if (!isMoving && doMovement)
        {
            // A pending touch press takes priority over the keyboard axis. It is cleared straight
            // away so it causes only one move.
            input = new Vector2(touchDirection != 0 ? touchDirection : Input.GetAxis("Horizontal"), 0); // get touch button or player input            
            touchDirection = 0;
			
			if (!allowDiagonals)
            {
                // Only x is ever filled in, so y is always 0. Any nonzero x wins this comparison
                // and is kept.
                if (Mathf.Abs(input.x) > Mathf.Abs(input.y)) 
				{
					input.y = 0;
				}
				else 
				{
					input.x = 0;
				}
            }
			
			// The edge checks use exact float equality with ±6. This only works because each
			// finished move lands exactly on a cell, as Lerp clamps t to 1.
			input.x = (input.x < 0 && transform.position.x == ((-1) * gridSize * 3)) ? 0 : input.x;
            input.x = (input.x > 0 && transform.position.x == ((1) * gridSize * 3)) ? 0 : input.x;
			
			if (input != Vector2.zero) // move if there is input
            {																
				// Any nonzero input, even a small analog value such as 0.2, starts a full one-cell
				// move, because move uses only the sign.
				StartCoroutine(move(transform));
            }
									
        }
    }

    /// <summary>
    /// The transform parameter hides the component's own transform property inside this method.
    /// </summary>
    public IEnumerator move(Transform transform)
    {
        isMoving = true;
        startPosition = transform.position; // get position that object is at so that you can lerp from it
        t = 0;

        if (gridOrientation == Orientation.Horizontal)
        {
            // In Horizontal orientation, vertical input moves along z instead of y. For example,
            // starting at x = 2 with input.x = -0.4, endPosition.x becomes 0.
            endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize,
                startPosition.y, startPosition.z + System.Math.Sign(input.y) * gridSize);
        }
        else // Orientation == Orientation.Vertical
        {
            endPosition = new Vector3(startPosition.x + System.Math.Sign(input.x) * gridSize,
                startPosition.y + System.Math.Sign(input.y) * gridSize, startPosition.z);
        }

        // Correct Diagonal Speed
        if (allowDiagonals && correctDiagonalSpeed && input.x != 0 && input.y != 0)
        {
            // 0.7071 is about 1/√2, so a diagonal step covers its longer distance in the same time
            // as a straight one.
            factor = 0.7071f;
        }
        else
        {
            factor = 1f;
        }
		
		aComponent.Stop();
		// Any input that is not negative, including zero, picks the right-roll clip.
		if (input.x < 0)
		{
			aComponent.clip = moveLeftClip;
		}
		else {
			aComponent.clip = moveRightClip;
		}
		aComponent.Play();
		
        while (t < 1.0f) // lerp until object reaches endPosition
        {
            // The rate is moveSpeed/gridSize. With 3/2 = 1.5 per second, one cell takes about 0.67
            // seconds. In FAST mode, 5/2 = 2.5 per second gives 0.4 seconds.
            t += Time.deltaTime * (moveSpeed / gridSize) * factor;
            transform.position = Vector3.Lerp(startPosition, endPosition, t);
            yield return null;
        }
        
        input = Vector2.zero;
        // A touch press made during the move is cleared here, so it does not carry over into
        // another move.
        touchDirection = 0;
        isMoving = false; // movement has ended so value is set to false
        yield return 0;
    }
	
	public void OnMoveLeft() 
	{
		// This only stores the direction. Update uses it on the next frame that no move is
		// running.
		touchDirection = -1;
	}
	
	public void OnMoveRight() 
	{
		touchDirection = 1;
	}
}
