/*
 * Moves this object upward at a constant speed, starting from the parent's position.
 */
using UnityEngine;

public class AnimatePosition : MonoBehaviour
{

    public Transform parentTFM;

    public float scrollUpSpeed = 6f;
    private Transform tfm;
    private Vector3 tfmPos;
    private float upPos;

    void Start()
    {
        tfm = transform;
        // The parent's position is copied only once here, so later moves of the parent are not
        // followed.
        tfmPos = parentTFM.position;
    }

    void Update()
    {
        // For example, at 6 units per second and 60 frames per second, the object rises about 0.1
        // units each frame.
        tfmPos.y += scrollUpSpeed * Time.deltaTime;
        tfm.position = tfmPos;
    }
}
