using UnityEngine;


    /// <summary>
    /// Shoot bullet defines the player ship's power up. Ray cast and line renderer are used to provide the bullet using
    /// in game rendering method.  Ray cast is used as a line becasue we want a fast reacting bullet on the ground
    /// </summary>
    public class ShootBullet : MonoBehaviour 
    {
        public GameObject		linePrefab;		// bullet line drawing object
        public GameObject		hitPrefab;		// bullet hit object (explosion)

        /// <summary>
        /// The ray stops at range units, so anything farther is never hit.
        /// </summary>
        public float			range;			// bullet range
        public float			damage;			// bullet damage

        private RaycastHit		hit;			// ray cast result
        
        public void Shoot()
        {
            GameObject line = Instantiate(linePrefab) as GameObject;
            LineRenderer lr = line.GetComponent<LineRenderer>();
            

            // Casts along the shooter's local forward. A miss draws the line at full range.
            if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, range))
            {
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, hit.point);

                if(hitPrefab)
                {
                   Instantiate(hitPrefab, hit.point, Quaternion.LookRotation(hit.normal));
                }
                // The "Damage" message is optional for the receiver, so objects without a
                // Damage method ignore it.
                hit.collider.gameObject.SendMessage("Damage", damage, SendMessageOptions.DontRequireReceiver);
            }
            else   
            {
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, transform.TransformPoint(Vector3.forward * range));
            }
        }
    }
