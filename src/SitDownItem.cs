/*
 * Tracks which players sit in the seats of one item and keeps that list in step over Photon. Each
 * slot holds a player name, and an empty string marks a free seat. RPCs and the observed stream
 * fill and clear the slots, and a disconnect frees the leaving player's slot. Separately, a player
 * passed to PlayerSitDown is pinned to seat point myPlace every frame.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

public class SitDownItem : Photon.MonoBehaviour
{
   
    public List<string> m_playerSitDownNow;
    public int m_maxPlayersSitDown;
    private ItemFunctions s_ItemFunctions;

    public GameObject[] sitDownPoints;
    public Vector3[] sitDownPointPosition; // вектор на объекте и до точки сиденя  
    public Quaternion[] sitDownPoinRotation;


    /// <summary>
    /// Builds one empty slot and one child seat point per seat. sitDownPointPosition and
    /// sitDownPoinRotation therefore need at least m_maxPlayersSitDown entries, and an
    /// ItemFunctions component must be on the same object.
    /// </summary>
    protected virtual void Awake()
    {
        s_ItemFunctions = GetComponent<ItemFunctions>();
        s_ItemFunctions.s_SitDownItem = this;
        sitDownPoints = new GameObject[m_maxPlayersSitDown];
        for (int i = 0; i < m_maxPlayersSitDown; i++)
        {
            m_playerSitDownNow.Add("");

            sitDownPoints[i] = new GameObject();
            sitDownPoints[i].transform.SetParent(gameObject.transform);
            sitDownPoints[i].transform.localPosition = new Vector3(sitDownPointPosition[i].x, sitDownPointPosition[i].y, sitDownPointPosition[i].z);
            sitDownPoints[i].transform.localRotation = sitDownPoinRotation[i];
        }
    }
    //PHOTON RPC
    [PunRPC, UsedImplicitly]
    public void SitDownObjectRPC(string playerName)
    {
        SitDownObject(playerName);
    }
    [PunRPC, UsedImplicitly]
    public void ExitObjectRPC(string playerName)
    {
        ExitObject(playerName);
    }

    public void SitDownObject(string playerName)
    {
        // A name that is already seated is ignored. When every slot is taken, the request is
        // dropped.
        if (!m_playerSitDownNow.Contains(playerName))
        {
            for (int i = 0; i < m_maxPlayersSitDown; i++)
            {
                if (m_playerSitDownNow[i] == "")
                {
                    m_playerSitDownNow[i] = playerName;
                    break;
                }
            }
        }
    }
    public void ExitObject(string playerName)
    {
        if (m_playerSitDownNow.Contains(playerName))
        {
            for (int i = 0; i < m_maxPlayersSitDown; i++)
            {
                if (m_playerSitDownNow[i] == playerName)
                {
                    m_playerSitDownNow[i] = "";
                    break;
                }
            }
        }
    }
    public int myPlace;
    public int AnimmationNumber;
    public GameObject playerOwner;

    public void PlayerSitDown(GameObject player)
    {
        playerOwner = player;
    }
    private void LateUpdate()
    {
        // Runs in LateUpdate so the seat pose overrides any movement given to the player earlier
        // in the frame.
        if (playerOwner != null)
        {
            playerOwner.transform.position = sitDownPoints[myPlace].transform.position;
            playerOwner.transform.rotation = sitDownPoints[myPlace].transform.rotation;
        }
    }
    [UsedImplicitly]
    public void OnDisable()
    {
        if (playerOwner != null)
        {
            // Disabling the item makes the seated player leave it through OutWithObject2.
            playerOwner.GetComponent<PlayerMain>().OutWithObject2();
        }
    }
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The writer and the reader walk the slots in the same order and send no count, so both
        // sides must hold the same number of slots.
        if (stream.isWriting == true)
        {
            foreach (var t in m_playerSitDownNow)
            {
                stream.SendNext(t);
            }
        }
        else
        {
            for (int i = 0; i < m_playerSitDownNow.Count; i++)
            {
                m_playerSitDownNow[i] = (string)stream.ReceiveNext();
            }
        }

    }
    private void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        //player left
        if (m_playerSitDownNow.Contains(otherPlayer.name))
        {
            for (int i = 0; i < m_maxPlayersSitDown; i++)
            {
                if (m_playerSitDownNow[i] == otherPlayer.name)
                {
                    m_playerSitDownNow[i] = "";
                    break;
                }
            }
        }
    }


}
