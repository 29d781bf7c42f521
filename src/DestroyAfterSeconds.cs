/*
 * Hides an object's meshes and turns off its colliders as soon as it starts, then destroys it, or
 * its whole hierarchy, after a delay.
 */
using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour {

	public bool destroyParent;
	public float aliveTime = 5f;
	public bool disableRenderer = true;
	public bool disableCollider = true;
	
	void Start ()
    {
		if(disableRenderer) 
		{
			// This also returns the object's own renderer, not just its children's. By default it
			// skips inactive children, so those keep their renderers enabled.
			MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer r in renderers)
            {
				r.enabled = false;
			}
		}
		
		if(disableCollider)
		{
			Collider[] colliders = GetComponentsInChildren<Collider>();
            foreach (Collider c in colliders)
            {
				c.enabled = false;
			}
		}

        if (destroyParent)
        {            
            // transform.root is the top of the hierarchy, not the direct parent. Every ancestor
            // and all of its children are destroyed together.
            Destroy(transform.root.gameObject, aliveTime);
        }
        else
        {
            Destroy(gameObject, aliveTime);
        }    
	}
}
