using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
    /// <summary>
    /// Handles speedhack test rotation in the Examples scene. 
    /// Please, do not use it in your own projects.
    /// </summary>
    [AddComponentMenu("")]
    public class ActRotatorExample : MonoBehaviour
    {
        [Range(1f, 100f)]
        public float speed = 5f;

        void Update ()
        {
            // Scaled by deltaTime, so speed means degrees per second: 5 turns 5 degrees each
            // second.
            transform.Rotate(0f, speed * Time.deltaTime, 0f);
        }
    }
}
