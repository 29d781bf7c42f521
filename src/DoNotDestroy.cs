using UnityEngine;

/// <summary>
/// Ensure gameObject isn't destroyed
/// </summary>
public class DoNotDestroy : MonoBehaviour
{
    void Awake()
    {
        // Keeps the object across scene loads. This only takes effect on root objects.
        DontDestroyOnLoad(gameObject);
    }
}
