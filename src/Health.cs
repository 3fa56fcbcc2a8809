using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Health : Photon.MonoBehaviour {
    public ObscuredFloat MaxHP;              //Maxmimum HP
	public ObscuredFloat currentHP;          //Current HP
    public ObscuredBool isDead;             //Is player dead
    public GameObject DeadEffect;            //Dead effect prefab
    
	/// <summary>
	/// Only the owning client, or an offline game, fills HP to MaxHP.
	/// </summary>
	public virtual void Awake() {
        //heal to MaxHP
		if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
			if (photonView.isMine) {
				currentHP = MaxHP;
			}
		} else {
			currentHP = MaxHP;
		}
	}	

    [PunRPC]
	public virtual void TakeDamage(float amount, Vector3 blood_point) {
        Debug.Log("DAMAGE");
        // Applied on every client the RPC reaches, with no lower clamp, so HP can go below zero.
        currentHP -= amount;
        
        if ((photonView.isMine || GameManager.Instance.single) && gameObject.tag == "Player") {
            SetSlider();
            HealthDamager();
        } else if (PlayerMain.Instance.m_InCar) {
            SetSlid();
        }

        // Once isDead is set, further hits no longer call OnDeath.
        if (currentHP <= 0 && !isDead) {
            OnDeath();
        }
	}

    //We make it virtual to avoid problems and create it in PlayerShooting
	public virtual void HealthDamager() {
	}

    public virtual void OnDeath() {
    }

	public virtual void SetSlid() {}

    public void SetSlider() {
    }
}
