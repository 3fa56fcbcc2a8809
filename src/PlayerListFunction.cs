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
        GameObject[] g = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject gg in g)
        {
            PlayerMain a = gg.GetComponent<PlayerMain>();

            Debug.Log("Player nane " + a.photonView.owner.NickName);
            if (PlayerID == a.photonView.owner.ID && gg.gameObject != null && a != null)
            {
                if (a.admin) return;

                KickPlayerR();
                
            }
        }
    }
    
    // 挂载给踢出按钮~
    public void KickPlayerR()
    {
        Destroy(gameObject);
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
        GameManager.Instance.photonView.RPC("NBA", PhotonPlayer.Find(PlayerID), pLayerName.text);
        PlayerCanvas.Instance.Refresh();
    }

    public void PlayerNBAReady()
    {

    }
}
