/*
 * Turns this object toward Target after each frame's updates, either at once with LookAt or
 * smoothly. Nothing happens while Target is null.
 */
using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;
    public bool smooth = true;
    public float damping = 6.0f;


    // Use this for initialization
    void Start ()
    {
		
	}
    void LateUpdate()
    {
        if (Target != null)
        {
            if (smooth)
            {

                Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);

                // With damping 6 at 60 fps, t = 6 / 60 = 0.1, so each frame turns a tenth of the
                // remaining angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                transform.LookAt(Target);
            }
        }



    }
}
