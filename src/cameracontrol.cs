/*
 * Moves the camera with SmoothDamp toward the Player-tagged object's position plus positionOffset;
 * velocity carries the damping state between physics steps.
 */
using UnityEngine;

public class cameracontrol : MonoBehaviour
{
    Transform target;
    [Range(0, 1)]
    public float smoothTime;
    public Vector3 positionOffset;
    private Vector3 velocity = Vector3.zero;

	private void Awake()
	{
        // Looked up once in Awake, so the camera stays on the Player object found at that moment.
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }
	private void FixedUpdate() {
        Vector3 targetPosition = target.position + positionOffset;
        transform.position = Vector3.SmoothDamp(transform.position,targetPosition,ref velocity,smoothTime); 
    }
    
    
}
