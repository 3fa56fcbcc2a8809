/*
 * Tracks a mob's health: damage comes through the TakeDamage RPC, reaching zero plays the "Dead"
 * animation once, and Photon serialization sends the owner's health to other clients.
 */
using UnityEngine;

public class MobHP : Photon.MonoBehaviour {

	public float m_maxHP;
	public float m_currentHP;
	private Animator anim;
    private MobAIController m_MobAIController;
    [HideInInspector]
	public bool m_Dead;

	void Start () {
        m_MobAIController = GetComponent<MobAIController>();
        anim = m_MobAIController.anim;
        // Online, only the owner starts at m_maxHP and others receive it through serialization;
        // offline or outside a room, health is set directly.
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (photonView.isMine)
            {
                m_currentHP = m_maxHP;
            }
        }
        else
        {
            m_currentHP = m_maxHP;
        }
    }
	
	void Update () {
        
    }
	
	[PunRPC]
	public void TakeDamage(float amount)
	
    {
		m_currentHP -= amount;
		// m_Dead stops later hits from replaying the death trigger.
		if (m_currentHP <= 0 && !m_Dead){
			OnDeath();
		}

	}

	public void OnDeath(){

        m_Dead = true;
        anim.SetTrigger("Dead");
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // We own this mob: send the others our data
            stream.SendNext(m_currentHP);
        }
        else
        {
            // Network mob, receive data
            m_currentHP = (float)stream.ReceiveNext();
        }
    }

}
