using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The older player's chat lines: the line prefab, where lines go, and the lines shown.
/// </summary>
public class PlayerOthers : MonoBehaviour
{
    public GameObject m_SpawnTextMessage;
    public Transform SpawnPosition;
    public List<GameObject> AllMessageInChat = new List<GameObject>();

    /// <summary>
    /// Forgets the lines that were destroyed since.
    /// </summary>
    public void CheckMessage()
    {
        AllMessageInChat.RemoveAll(message => message == null);
    }
}
