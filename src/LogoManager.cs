using UnityEngine;

public class LogoManager : MonoBehaviour {

	//*Called from Logo Scene
	//*Load Level Loader Scene
	public void OnStart() {
		// Loads directly, with no click sound or delay.
		Application.LoadLevel ("Load");
	}	
	
}
