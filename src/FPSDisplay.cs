/*
 * Shows a smoothed frame rate in the attached GUIText, in the editor as well as during play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FPSDisplay : MonoBehaviour
{
    void Update()
    {
        float fps = 1.0f / Time.smoothDeltaTime;        
        // For example, a smoothDeltaTime of 0.016 gives "FPS: 62.5". A value of 1234.56 would show
        // as "1,234.6".
        guiText.text = "FPS: " + fps.ToString("#,##0.0");
    }
}
