/*
 * Fires bullets from the ship on a timer, but only while the ship moves forward, is centred on a
 * lane and lives remain. Start sets the fire interval and bullet force from the game speed. Update
 * checks the conditions, and FireBullet spawns a muzzle flash, a pushed bullet and a sound.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    // Weapon game objects
    public GameObject muzzleFlash;
    public GameObject bullet;    

    // Weapon transforms
    public Transform fireSpawnMid;    
    public Transform muzSpawnMid;    

    [HideInInspector]
    public float nextFireTime;
    public Ship ship;

    public float fireRate = 2f;
    private float bulletSpeed = 200f;    
    private Transform tfm;    

    void Awake()
    {
        tfm = transform;
    }
	
	void Start () {
		// This replaces any Ship set in the Inspector with the one on this same object. Update
		// dereferences it, so the Ship component must be there.
		ship = gameObject.GetComponent<Ship>();        
		if(GameManager.Instance.gSpeed == GameManager.GameSpeed.NORMAL) 
		{			
			// NORMAL fires every 1.25 seconds and FAST every 0.75 seconds. Any other speed keeps 2
			// seconds and a force of 200.
			fireRate = 1.25f;          
            bulletSpeed = 250f;
		}
        if (GameManager.Instance.gSpeed == GameManager.GameSpeed.FAST)
        {
            fireRate = 0.75f;
			bulletSpeed = 350f; 
        }
	}
	
	// Update is called once per frame
    void Update()
    {
        if ((nextFireTime < Time.time) && (ship.startMovement) && (GetValidFirePositions()) && (GameManager.Instance.PlayerLives != 0))
        {            
            FireBullet();
        }
    }
	
	// Fire Bullet
	public void FireBullet() 
	{
		// The next fire time is set before the lane checks, so even a call that spawns nothing
		// resets the cooldown.
		nextFireTime = Time.time + fireRate;
		if(GetValidFirePositions()) 
		{
			GameObject mzCone = Instantiate(muzzleFlash, muzSpawnMid.position, Quaternion.identity) as GameObject;     
			// Parenting the flash to the ship makes it follow the ship's movement during its
			// two-second life.
			mzCone.transform.parent = tfm;
			Destroy(mzCone, 2);
		}
		if(GetValidFirePositions()) 
		{
			GameObject projectile = Instantiate(bullet, fireSpawnMid.position, Quaternion.identity) as GameObject;
			Rigidbody bulletClone = projectile.GetComponentInChildren<Rigidbody>();
			// The force is added in one call along world +z. The bullet prefab needs a Rigidbody
			// on itself or a child.
			bulletClone.AddForce(0, 0, bulletSpeed);
            AudioHelper.CreatePlayAudioObject(GameManager.Instance.shipFireSound, 0.5f, 1f, false, "Audio-ShipFire");			
		}
	}
	
	private bool GetValidFirePositions() 
	{
		// These values match GridMove's cell centres: steps of 2 between -6 and 6. While the ship
		// is between cells during a sideways move, x fits none of them, so it cannot fire.
		return ((tfm.position.x == -6) || (tfm.position.x == -4) || (tfm.position.x == -2)
			|| (tfm.position.x == 0) || (tfm.position.x == 2) || (tfm.position.x == 4) || (tfm.position.x == 6));
	}    
}
