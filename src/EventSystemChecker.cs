using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour
{
    public GameObject eventSystem;

    /// <summary>
    /// Waiting for the end of frame lets the scene's own EventSystem appear first. A copy is
    /// spawned only if none exists.
    /// </summary>
    private IEnumerator Start()
    {
        // Wait until main EventSystem in scene must be initialized.
        yield return new WaitForEndOfFrame();

        if (!FindObjectOfType<EventSystem>())
            Instantiate(eventSystem);
    }
}
