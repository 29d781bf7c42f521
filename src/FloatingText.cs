/*
 * Makes a short-lived label follow a world-space target on the GUI layer and destroys itself 0.75
 * seconds after it starts.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour
{
	public GameObject target;
	public Camera worldCamera;
	public Camera guiCamera;
    private Transform tfm;

    void Awake()
    {
        tfm = transform;
    }

	// Use this for initialization
	void Start () {
		worldCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		guiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();		
		// The 0.75-second lifetime starts from Start, not from when the target is set.
		Destroy(gameObject, 0.75f);
	}
	
	public void LateUpdate () 
	{
		if(target != null) 
		{			
			// convert target world coordinates to GUI coordinates							
			worldCamera = NGUITools.FindCameraForLayer(target.layer);
			// The cameras found by tag in Start are replaced here each frame by the cameras that
			// render each object's layer.
			guiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
			
			// Converting through viewport space lets two cameras with different projections share
			// one position. The world position goes to 0–1 viewport coordinates, then into the GUI
			// camera's world space, and z is then flattened to 0.
			Vector3 screenPosition = worldCamera.WorldToViewportPoint(target.transform.position);			
			
			screenPosition = guiCamera.ViewportToWorldPoint(screenPosition);
			screenPosition.z = 0;

            tfm.position = screenPosition;
		}
	}
}
