/*
 * On each left click, casts a ray from the main camera through the mouse position, moves this
 * object onto the surface it hits, then sends its transform to setTargetOn through a SetTarget
 * message.
 */
using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
       
        public GameObject setTargetOn;
        public float surfaceOffset = 1.5f;


        // Update is called once per frame
        private void Update()
        {
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A click that hits no collider leaves the object where it is.
            if (!Physics.Raycast(ray, out hit))
            {
                return;
            }

            // Lifts the object along the surface normal. A hit at (0,0,0) on flat ground with
            // normal (0,1,0) and an offset of 1.5 places it at (0,1.5,0).
            transform.position = hit.point + (hit.normal * surfaceOffset);

            if (setTargetOn != null)
            {
                setTargetOn.SendMessage("SetTarget", transform);
            }

        }
            
    }
}
