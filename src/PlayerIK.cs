using UnityEngine;

/// <summary>
/// pos is where the player aims. The local player takes it from its camera each frame; other
/// players get it, and the previous one in oldPos, from PlayerMain.OnPhotonSerializeView.
/// </summary>
public class PlayerIK : MonoBehaviour
{
    [HideInInspector]
    public Vector3 pos;
    [HideInInspector]
    public Vector3 oldPos;

    private void Update()
    {
        if (PlayerMain.Instance == null || PlayerMain.Instance.gameObject != gameObject || PlayerMain.Instance.m_MainCamera == null)
            return;
        pos = PlayerMain.Instance.m_MainCamera.position + PlayerMain.Instance.m_MainCamera.forward * 100f;
    }
}
