using UnityEngine;

public class Coin : MonoBehaviour 
{
	private Transform		tfm;			// this transform
	private float			coinSpeed = 4;	// spinning speed

	/// <summary>
	/// Initialization
	/// </summary>
	void Start() 
	{
		tfm = transform;
		
		// Resets the spin to its base rate, since a pickup raises it.
		coinSpeed = 4;
	}
	
	/// <summary>
	/// Spin the coin around like a wheel.
	/// </summary>
	void Update () 
	{
		// Rotates on x by 90 degrees a second for each unit of speed.
		tfm.Rotate(90 * coinSpeed * Time.deltaTime, 0, 0 );
	}
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "PlayerShield")
		{
			// Disabled first so the player and the shield cannot collect the same coin twice.
			collider.enabled = false;
			coinSpeed = 8;
			GameEventManager.TriggerGameCoinsUpdate(1);
			
			NGUIHelper.OnUITweenPosition (this.gameObject, 1.5f, new Vector2(tfm.position.x, tfm.position.y), new Vector2(tfm.position.x, tfm.position.y + 2), 0); 
			NGUIHelper.OnUITweenColor(this.gameObject, 1.5f, Color.white, Color.clear); 
			
			// The 2 second delay outlasts the 1.5 second rise and fade tweens.
			Destroy(gameObject, 2);
		}
	}
}
