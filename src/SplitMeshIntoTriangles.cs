using UnityEngine;
using System.Collections;

/// <summary>
/// Shatters the object: its renderer is hidden and its collider turned off, each triangle of its mesh
/// becomes a piece that flies out from the centre, and after pieceLifeTime the object and its pieces
/// are removed.
/// </summary>
public class SplitMeshIntoTriangles : MonoBehaviour
{
	public float explosionForce = 300f;				// push on each piece, away from the centre
	public float pieceLifeTime = 1f;				// seconds before the pieces and the object are removed

	public IEnumerator SplitMesh()
	{
		GetComponent<MeshRenderer>().enabled = false;
		collider.enabled = false;

		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] verts = mesh.vertices;
		int[] tris = mesh.triangles;

		for (int i = 0; i < tris.Length; i += 3)
		{
			Vector3 a = verts[tris[i]], b = verts[tris[i + 1]], c = verts[tris[i + 2]];
			Vector3 centre = (a + b + c) / 3;

			// each piece is its triangle, centred on its own origin
			Mesh pieceMesh = new Mesh();
			pieceMesh.vertices = new Vector3[] { a - centre, b - centre, c - centre };
			pieceMesh.triangles = new int[] { 0, 1, 2 };

			// pieces are children, so removing the object removes them too
			GameObject piece = new GameObject("Triangle " + (i / 3));
			piece.transform.parent = transform;
			piece.transform.localPosition = centre;
			piece.transform.localRotation = Quaternion.identity;
			piece.AddComponent<MeshFilter>().mesh = pieceMesh;
			piece.AddComponent<MeshRenderer>();
			piece.AddComponent<Rigidbody>().AddForce(transform.TransformDirection(centre.normalized) * explosionForce);
		}

		yield return new WaitForSeconds(pieceLifeTime);
		Destroy(gameObject);
	}
}
