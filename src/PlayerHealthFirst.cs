/*
 * Tracks the local player's health on top of Health. Each damage call tints the blood overlay,
 * cancels regeneration and restarts a seven-second delay, after which Update adds one HP every 0.1
 * seconds until MaxHP. OnDeath disables the collider on every copy of the player. Only the owning
 * client, or a session with no room or in offline mode, freezes the body, frees the cursor and
 * plays the death animation. Over Photon the owner writes HP and then the dead flag; other clients
 * read both in that order and set their collider to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerHealthFirst : Health
{
    public ObscuredBool immortality = false;
    private Animator anim;
    PlayerMain s_PlayerMain;
    private CapsuleCollider CapsuleCollider;
    float Timer;
    bool m_Regen;
    public override void Awake()
    {
        base.Awake();
        CapsuleCollider = GetComponent<CapsuleCollider>();
        s_PlayerMain = GetComponent<PlayerMain>();
    }
    void Start()
    {
        anim = s_PlayerMain.anim;
        // Immortality here is only a very large starting HP. Regeneration never touches it, since
        // it runs only while currentHP is below MaxHP.
        if (s_PlayerMain.admin && (bool)immortality)
        {
            currentHP = 100000000000000;
        }
    }
    void Update()
    {
        // Remote copies skip regeneration and get their HP from OnPhotonSerializeView instead.
        if (!GameManager.Instance.single && !photonView.isMine) return;

        Timer += Time.deltaTime;
        if (m_Regen)
        {

            if (currentHP < MaxHP)
            {
                if (Timer >= 0.1)
                {
                    Timer = 0.0f;
                    currentHP = currentHP + 1;
                    if (currentHP > MaxHP) currentHP = MaxHP;
                    // The overlay fades as HP rises. For example, currentHP 45 gives alpha 1 -
                    // 0.003921569 * 100, which is about 0.61.
                    float alpha = 1 - 0.003921569f * (currentHP + 55.0f);
                    PlayerCanvas.Instance.m_ImageBloodEffect.color = new Color(1, 1, 1, alpha);
                }
            }
        }
    }
    public void ResetHealth()
    {
        currentHP = MaxHP;
        float alpha = 1 - 0.003921569f * (currentHP + 55.0f);
        PlayerCanvas.Instance.m_ImageBloodEffect.color = new Color(1, 1, 1, alpha);
    }
    public override void HealthDamager()
    {
        float alpha = 1 - 0.003921569f * (currentHP + 55.0f);
        m_Regen = false;
        PlayerCanvas.Instance.m_ImageBloodEffect.color = new Color(1, 1, 1, alpha);
        // Stopping before restarting means each new hit pushes the seven-second wait back.
        // Stopping by string only affects coroutines that were started by string, so both calls
        // must use the name.
        StopCoroutine("StartRegen");
        StartCoroutine("StartRegen");
    }
    IEnumerator StartRegen()
    {
        yield return new WaitForSeconds(7f);

        m_Regen = true;
    }
    public override void OnDeath()
    {
        isDead = true;
        // This runs before the ownership check, so remote copies also stop taking hits.
        CapsuleCollider.enabled = false;
        if (PhotonNetwork.room != null)
        {
            if (!PhotonNetwork.offlineMode)
                if (!photonView.isMine) return;
        }
        s_PlayerMain.m_RigidBody.isKinematic = true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        int D = UnityEngine.Random.Range(1, 2);
        anim.SetInteger("WeaponState", 0);
        anim.SetBool("Dead_b", true);
        s_PlayerMain.Dead();
    }
    #region 网络通讯部分
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The read order must mirror the write order: the float HP first, then the dead flag.
        if (stream.isWriting)
        {
            //自己的生命值，发送
            stream.SendNext((float)(currentHP));
            //发送死亡标志
            stream.SendNext((bool)isDead);
        }
        else
        {
            //别人的生命
            currentHP = (float)stream.ReceiveNext();
            //别人的死亡标志
            isDead = (bool)stream.ReceiveNext();
            SetOther();
        }
    }
    public void SetOther()
    {
        //假如别人死了
        if (isDead)
        {
            CapsuleCollider.enabled = false;
        }

        else if (!isDead)
        {
            CapsuleCollider.enabled = true;
        }
    }
    #endregion

}
