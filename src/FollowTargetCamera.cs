/*
 * Eases this object each physics step toward Target: position moves toward Target's position, and
 * rotation turns to Target's heading with pitch and roll dropped.
 */
using UnityEngine;

public class FollowTargetCamera : MonoBehaviour
{
    public Transform Target;
    public float PositionFolowForce=5;
    public float RotationFolowForce=5;
   
	void Start ()
    {
	
	}
	
    private void FixedUpdate()
    {
        Vector3   horizontalDirection = Vector3.forward;
        Vector3 newDirection;
        // Removing height keeps only heading. If Target faces straight up or down, the vector is
        // zero and the default world forward is used.
        newDirection = Target.rotation*Vector3.forward;
        newDirection.y = 0;
        if(newDirection.magnitude>0)
        {
            horizontalDirection = newDirection / newDirection.magnitude;
        }
        // With a 0.02 s fixed step, t = 5 × 0.02 = 0.1, so each step closes a tenth of the
        // remaining gap. Lerp clamps t above 1.
        transform.position = Vector3.Lerp(transform.position, Target.position, PositionFolowForce * Time.deltaTime);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(horizontalDirection), RotationFolowForce * Time.deltaTime);
    }
}
