using UnityEngine;

/// <summary>
/// Logo loader.
/// </summary>
public class LogoLoader : MonoBehaviour 
{
	/// <summary>
	/// Initialization
	/// </summary>
	void Start () 
	{
	}

    /// <summary>
	/// Called every frame
	/// </summary>
	void Update () 
    {
        
    }
}
