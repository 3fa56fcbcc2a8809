/*
 * Moves a mob with a NavMeshAgent toward the nearest living player in
 * GameManager.Instance.connectedPlayers and triggers its attack animation within range. Only the
 * owning client, or any client offline, runs the AI. Damage is applied in IEAttackZombie, through
 * an RPC to all clients online or a direct call offline. FinishAttack resets the attack state so
 * chasing resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MobAIController : Photon.MonoBehaviour
{
    [HideInInspector]
    public NavMeshAgent nav;
    [HideInInspector]
    public Animator anim;
    /// <summary>
    /// The mob's own health; once it is dead, the agent stops and the AI does nothing more.
    /// </summary>
    PlayerHealth s_MobHP = null;
    public PlayerHealthFirst m_PlayerHP = null;
    public GameObject nearPlayer;

    private LayerMask m_PlayerMask;

    [HideInInspector]
    public Rigidbody m_Rig;
    // Zombie hero
    public float m_damage;
    /// <summary>
    /// Chase range; damage also requires the target to be within radius_Attack minus 0.5.
    /// </summary>
    public float radius;
    public float radius_Attack;
    public float timerWithAttack;

    float timer;
    bool attack = false;

    public List<GameObject> m_ObjNavMeshObstacke;

    public MobType mobtype;

    public AudioSource m_AudioSource;
    public AudioClip[] m_AudioClip;
    [HideInInspector]
    public bool m_Damage = false;
    [HideInInspector]
    public bool m_SlowSpeed = false;
    /// <summary>
    /// Accumulates without limit; from 5 seconds onward, every frame without m_Damage reruns the
    /// nearest-player search.
    /// </summary>
    float TimerNearest = 0;

    /// <summary>
    /// Baseline agent speed captured in Start; m_SlowSpeed halves it, so 3.5 becomes 1.75.
    /// </summary>
    [HideInInspector]
    public float m_SpeedMove = 0;
    [HideInInspector]
    public float m_SpeedMoveAnim = 0;
    void Start()
    {
        m_Rig = GetComponent<Rigidbody>();
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        s_MobHP = GetComponent<PlayerHealth>();
        m_PlayerMask = LayerMask.GetMask("Players");
        m_SpeedMove = nav.speed;
        m_SpeedMoveAnim = anim.GetFloat("SpeedMob");
        // The surface animation plays on every client, before the ownership check.
        anim.SetTrigger("Surface");
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !photonView.isMine)
        {
            return;
        }
        Invoke("GetNearestPlayerPhoton", 2);
    }
    void Update()
    {
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !photonView.isMine)
        {
            return;
        }
        TimerNearest += Time.deltaTime;
        if (TimerNearest >= 5 && !m_Damage)
        {
            GetNearestPlayerPhoton();
        }
        if (s_MobHP.m_Dead)
        {
            nav.Stop();
            return;
        }
        // With no target, the frame is spent requesting a player list refresh.
        if (nearPlayer == null || m_PlayerHP == null)
        {
            UpdatePlayers();
            return;
        }
        if (nearPlayer != null)
        {
            if (m_PlayerHP.currentHP <= 0 || m_PlayerHP.isDead)
            {
                anim.SetBool("Walk", false);
                anim.SetBool("Idle", true);
                return;
            }
        }

        if (m_SlowSpeed)
        {
            nav.speed = m_SpeedMove / 2;
        }
        else
        {
            nav.speed = m_SpeedMove;
        }


        // Within radius, the mob chases while not attacking; during an attack it only turns. A
        // stopping distance of 100 holds it in place until FinishAttack restores 1.5.
        if (Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius && m_PlayerHP.currentHP > 0 && !m_PlayerHP.isDead)
        {
            if (!attack)
            {
                anim.SetBool("Idle", false);
                anim.SetBool("Walk", true);
                nav.SetDestination(nearPlayer.transform.position);
                Povorot(nearPlayer.transform);
            }
            else
            {
                nav.stoppingDistance = 100;
                Povorot(nearPlayer.transform);
            }
            timer += Time.deltaTime;
            // The timer grows only while the target is in the chase radius; with timerWithAttack
            // 2, attacks start at most every 2 seconds.
            if (timer >= timerWithAttack && Vector3.Distance(transform.position, nearPlayer.transform.position) <= radius_Attack)
            {
                timer = 0;
                attack = true;
                anim.SetInteger("Attack", 1);
            }
        }
    }
    public void AttackZombie()
    {
        if (!photonView.isMine)
        {
            return;
        }
        // Stopping first restarts the damage check instead of stacking a second one.
        StopCoroutine("IEAttackZombie");
        StartCoroutine("IEAttackZombie");
    }

    public void AudioAttack()
    {
        // Only the MiniBoos type has sounds: clip 0 for its attack and clip 1 for its death.
        switch (mobtype)
        {
            case MobType.MiniBoos:
                m_AudioSource.PlayOneShot(m_AudioClip[0]);
                m_AudioSource.Play();
                break;
        }
    }
    IEnumerator IEAttackZombie()
    {
        yield return new WaitForSeconds(0f);
        // Damage needs the target alive and closer than radius_Attack minus 0.5; with a
        // radius_Attack of 2, that means within 1.5.
        if (m_PlayerHP.currentHP > 0 && Vector3.Distance(transform.position, nearPlayer.transform.position) <= (radius_Attack - 0.5f))
        {
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                // The RPC goes to all clients so each one applies the damage at a point half a
                // unit above the player.
                m_PlayerHP.photonView.RPC("TakeDamage", PhotonTargets.All, m_damage, nearPlayer.transform.position + Vector3.up * 0.5f);
            }
            else
            {
                m_PlayerHP.TakeDamage(m_damage, nearPlayer.transform.position + Vector3.up * 0.5f);
            }
        }
    }
    public void MobDeadAudio()
    {
        switch (mobtype)
        {
            case MobType.MiniBoos:
                m_AudioSource.PlayOneShot(m_AudioClip[1]);
                m_AudioSource.Play();
                break;
        }
    }
    public void FinishAttack()
    {
        attack = false;
        anim.SetInteger("Attack", 0);
        nav.stoppingDistance = 1.5f;
    }
    public void Povorot(Transform target)
    {
        //Смотреть на цель после того как будет найдена
        Vector3 dir = (target.position - transform.position).normalized;
        Quaternion lookRot = Quaternion.LookRotation(dir);
        // The blend factor is 5 times the frame time, about 0.083 per frame at 60 frames per
        // second, so the turn eases in.
        transform.rotation = Quaternion.Lerp(transform.rotation, lookRot, (1) * Time.deltaTime * 5f);
    }
    /// <summary>
    /// Asks for a rescan when the list is null or its first entry has been destroyed.
    /// </summary>
    private void UpdatePlayers()
    {
        if (GameManager.Instance.connectedPlayers == null)
        {
            GameManager.Instance.UpdatePlayers();
        }
        if (GameManager.Instance.connectedPlayers[0] == null)
        {
            GameManager.Instance.UpdatePlayers();

        }
    }

    /// <summary>
    /// Starts from the first listed player and scans every entry. It switches to any closer living
    /// player, or to the next entry whenever the current pick is dead. For example, with living
    /// players at distances 10 and 4, it ends on the one at 4.
    /// </summary>
    private void GetNearestPlayerPhoton()
    {
        if (nearPlayer == null)
        {
            UpdatePlayers();
        }
        nearPlayer = GameManager.Instance.connectedPlayers[0].gameObject;
        m_PlayerHP = nearPlayer.GetComponent<PlayerHealthFirst>();

        float dist = Vector3.Distance(nearPlayer.transform.position, transform.position);
        for (int i = 0; i < GameManager.Instance.connectedPlayers.Count; i++)
        {
            PlayerHealthFirst p_Health = GameManager.Instance.connectedPlayers[i].GetComponent<PlayerHealthFirst>();
            if ((dist > Vector3.Distance(GameManager.Instance.connectedPlayers[i].transform.position, transform.position) && !p_Health.isDead) || m_PlayerHP.isDead)
            {
                nearPlayer = GameManager.Instance.connectedPlayers[i].gameObject;
                m_PlayerHP = nearPlayer.GetComponent<PlayerHealthFirst>();
                dist = Vector3.Distance(GameManager.Instance.connectedPlayers[i].transform.position, transform.position);
            }
        }
    }

    public enum MobType
    {
        SkeletonMelle = 0,
        Zombie,
        MiniBoos
    }
}
