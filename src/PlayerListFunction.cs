/*
 * Backs one entry in the player list UI and holds that player's displayed name and Photon ID. The
 * master client may kick anyone but itself, and an admin may also kick. KickPlayerReady finds the
 * target by tag, refuses if the target is an admin, and then sends the Kick RPC. Muting is
 * admin-only and has no target-admin check.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerListFunction : MonoBehaviour
{
    public Text pLayerName;
    public int PlayerID;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void KickPlayer()
    {
        // An admin who targets itself through the else branch is still stopped by the admin check
        // in KickPlayerReady.
        if (PhotonNetwork.isMasterClient && (PlayerMain.Instance.photonView.owner.ID != PlayerID))
        {
            KickPlayerReady();
        }
        else if (PlayerMain.Instance.admin)
        {
            KickPlayerReady();
        }
    }

    public void KickPlayerReady()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            PlayerMain playerMain = player.GetComponent<PlayerMain>();

            Debug.Log("Player nane " + playerMain.photonView.owner.NickName);
            // The target is matched by Photon owner ID rather than nickname, so duplicate names
            // don't matter.
            if (PlayerID == playerMain.photonView.owner.ID && player.gameObject != null && playerMain != null)
            {
                if (playerMain.admin) return;

                KickPlayerR();
                
            }
        }
    }
    
    // 挂载给踢出按钮~
    public void KickPlayerR()
    {
        Destroy(gameObject);
        // The RPC goes only to the kicked player. It still runs after Destroy because Unity defers
        // destruction until the end of the frame.
        GameManager.Instance.photonView.RPC("Kick", PhotonPlayer.Find(PlayerID), pLayerName.text);
        PlayerCanvas.Instance.Refresh();
    }
    // 挂载给禁言按钮~
    public void PlayerNBA()
    {
        if (PlayerMain.Instance.admin)
        {
            PlayerNBAR();
        }
    }

    public void PlayerNBAR()
    {
        Destroy(gameObject);
        // The mute RPC goes only to the target player and carries the name shown in this entry.
        GameManager.Instance.photonView.RPC("NBA", PhotonPlayer.Find(PlayerID), pLayerName.text);
        PlayerCanvas.Instance.Refresh();
    }

    public void PlayerNBAReady()
    {

    }
}
