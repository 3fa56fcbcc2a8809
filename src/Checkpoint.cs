/*
 * Logs and raises CheckpointActivated whenever any collider enters this object's trigger.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
    public System.Action CheckpointActivated;

    void Start () {
    }

    void Update () {
    }

    void OnTriggerEnter() {
        Debug.Log("Activate");
        CheckpointActivated?.Invoke();
    }
}
