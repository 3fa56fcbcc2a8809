using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class SkidTrail : MonoBehaviour
    {
        [SerializeField] private float m_PersistTime; // The time the mark will remain on the ground


        /// <summary>
        /// This polls every frame for the object's lifetime. transform.parent must never be null,
        /// or the check throws.
        /// </summary>
        private IEnumerator Start()
        {
            while (true)
            {
                yield return null;

                // once our parent has lost its own parent
                if (transform.parent.parent == null)
                {
                    // destroy the mark after its persist time
                    Destroy(gameObject, m_PersistTime);
                }
            }
        }
    }
}
