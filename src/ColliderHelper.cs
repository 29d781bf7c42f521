using UnityEngine;

public class ColliderHelper : MonoBehaviour
{
	/// <summary>
	/// Positions a primtive Character, returns a Vector3 for new position
	/// </summary>
	public static Vector3 PlaceCharacterControllerOnSurface(Transform TFM, CharacterController cController)
	{
		RaycastHit hit;
		Vector3 newPosition = Vector3.zero;
		
		if (Physics.Raycast(TFM.position, -Vector3.up, out hit, 100f))
		{
			// Store the new position after calculation
			float characterOffset = hit.point.y + cController.height / 2 - cController.center.y;
			newPosition = new Vector3(TFM.position.x, characterOffset, TFM.position.z);
		}
		
		// Check properties of Vector3 for validity
		if(newPosition.Equals(Vector3.zero)) {
			Debug.Log("No hit point returned");
		}
		
		return newPosition;
	}
	
	/// <summary>
	/// Positions a primtive Collider onto a surface, returns a Vector3
	/// </summary>
	public static Vector3 PlacePrimitiveColliderOnSurface(Transform TFM, Collider pCollider, float pColliderOffset)
	{
		RaycastHit hit;
		Vector3 newPosition = Vector3.zero;
		
		if (Physics.Raycast(TFM.position, -Vector3.up, out hit, 100f))
		{
			// Store the new position after calculation			
			float colliderOffset = hit.point.y + (pCollider.bounds.size.y + pColliderOffset);
			newPosition = new Vector3(TFM.position.x, colliderOffset, TFM.position.z);
		}
		
		// Check properties of Vector3 for validity
		if(newPosition.Equals(Vector3.zero)) {
			Debug.Log("ColliderHelper: No hit point returned");
		}
		
		return newPosition;
	}
	
	/// <summary>
	/// Positions a primtive Collider onto a surface and snaps to a raycast surface, returns a Vector3
	/// </summary>
	public static Vector3 PlacePrimitiveColliderOnSurface(Transform TFM, Collider pCollider, float pColliderOffset, bool snapToAngle)
	{
		RaycastHit hit;
		Vector3 newPosition = Vector3.zero;
		
		if (Physics.Raycast(TFM.position, -Vector3.up, out hit, 100f))
		{
			// snap to angle
			if(snapToAngle) {				
				// Rotates TFM at once to match the surface normal; the position is only returned.
				TFM.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			}
								
			// Store the new position after calculation
			float colliderOffset = hit.point.y + (pCollider.bounds.size.y + pColliderOffset);
			newPosition = new Vector3(TFM.position.x, colliderOffset, TFM.position.z);
		}
		
		// Check properties of Vector3 for validity
		if(newPosition.Equals(Vector3.zero)) {
			Debug.Log("ColliderHelper: No hit point returned");
		}
		
		return newPosition;
	}
}
