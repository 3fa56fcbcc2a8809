/*
 * A Unity projectile that explodes the first time it stays in any trigger, or disappears without
 * effect once its lifetime ends. The explosion gathers the colliders within m_ExplosionRadius on
 * the m_MaskRocket layers, resolves each to one Rigidbody, and picks the force and maximum damage
 * from that body's tag. CalculateDamage scales damage linearly, from full at the centre down to
 * zero at the edge of the radius. Vehicles take damage through Health, mobs through PlayerHealth
 * and players through PlayerHealthFirst. In an online room only the owning client sends a Photon
 * RPC; offline the damage method is called directly. Afterwards the detached particle effect plays
 * and the rocket is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rocket : MonoBehaviour
{

    /// <summary>
    /// These values are defaults only until the first target: the tag branches below overwrite the
    /// fields, and the new values carry over to later targets in the same explosion.
    /// </summary>
    public float m_MaxDamage = 300f;                   
    public float m_ExplosionForce = 1000f;             
    public float m_MaxLifeTime = 2f;                   
    public float m_ExplosionRadius = 10f;
    /// <summary>
    /// Only colliders on these layers are returned by Physics.OverlapSphere, so objects on other
    /// layers are never pushed or damaged.
    /// </summary>
    public LayerMask m_MaskRocket;
    public ParticleSystem m_ExplosionParticles;
    /// <summary>
    /// Set after the explosion so that further OnTriggerStay calls, which can still arrive before
    /// the deferred Destroy takes effect, do nothing.
    /// </summary>
    private bool m_TriggerEnter = false;
    [HideInInspector]
    public int ownerID = 0;
    /// <summary>
    /// Belongs to this rocket only, and the rocket explodes once, so the list never needs clearing.
    /// </summary>
    List<Rigidbody> hitRigidbodies = new List<Rigidbody>();

    private void Start()
    {
        // Removes a rocket that never stays in a trigger; such a rocket deals no damage or force.
        Destroy(gameObject, m_MaxLifeTime);
    }

    /// <summary>
    /// This is a trigger callback, so it fires only when the rocket's collider is a trigger or
    /// touches one. The first call with any collider sets off the whole explosion.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (m_TriggerEnter == false)
        {
            Collider[] colliders = Physics.OverlapSphere(transform.position, m_ExplosionRadius, m_MaskRocket);

            for (int i = 0; i < colliders.Length; i++)
            {
                // The Rigidbody is looked up on the topmost ancestor first, so a hit on a child
                // part resolves to the root's body. The collider's own object is tried only when
                // the root has no Rigidbody.
                Rigidbody targetRigidbody =GetPerent(colliders[i].transform).GetComponent<Rigidbody>();

                if (!targetRigidbody)
                {
                    targetRigidbody = colliders[i].GetComponent<Rigidbody>();
                }

                // Every body handled is remembered, so a body with several colliders is hit once.
                if (!targetRigidbody || hitRigidbodies.Contains(targetRigidbody))
                {
                    continue;
                }
                hitRigidbodies.Add(targetRigidbody);
                // Each tag sets the force and, except for Item, the maximum damage. An Item keeps
                // whatever m_MaxDamage is current: the inspector value or the one an earlier
                // target left. Tank, Helicopter, Turel and untagged bodies take the final branch.
                if (targetRigidbody.gameObject.tag == "Player")
                {
                    m_ExplosionForce = 8000f;
                    m_MaxDamage = 300f;
                }
                else if (targetRigidbody.gameObject.tag == "Item")
                {
                    m_ExplosionForce = 35000f;
                }
                else if (targetRigidbody.gameObject.tag == "Car")
                {
                    m_ExplosionForce = 100000f;
                    m_MaxDamage = 1500f;
                }
                else if (targetRigidbody.gameObject.tag == "Bike")
                {
                    m_ExplosionForce = 1500000f;
                    m_MaxDamage = 800f;
                }
                else if (targetRigidbody.gameObject.tag == "AirCraft")
                {
                    m_ExplosionForce = 400000f;
                    m_MaxDamage = 1500f;
                }
                else 
                {
                    m_ExplosionForce = 150000f;
                    m_MaxDamage = 1000f;
                }
                PlayerHealthFirst targetHealth = targetRigidbody.GetComponent<PlayerHealthFirst>();

                // Objects with these tags must carry a Health component with a PhotonView. Damage
                // is truncated to a whole number; for example, a Tank (max 1000) 5 units away
                // within a radius of 10 gets (10-5)/10*1000 = 500.
                if (targetRigidbody.tag == "Car" || targetRigidbody.tag == "AirCraft" || targetRigidbody.tag == "Helicopter" || targetRigidbody.tag == "Bike" || targetRigidbody.tag == "Tank" || targetRigidbody.tag == "Turel")
                {
                    Health thisHealth = targetRigidbody.transform.GetComponent<Health>();
                        float vehicleDamage = (int)CalculateDamage(targetRigidbody.position);
                        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                        {
                            if (thisHealth.photonView.isMine)
                            {
                                thisHealth.photonView.RPC("TakeDamage", PhotonTargets.All, vehicleDamage, Vector3.up);
                            }
                        }
                        else
                        {
                            thisHealth.TakeDamage(vehicleDamage, Vector3.up);
                        }

                }
                // Mobs override force and damage after the tag branch, and are hit only while
                // their HP is above zero. Every client runs the rocket, so on the network only the
                // mob's owner sends; offline the damage is applied here.
                if (targetRigidbody.transform.tag == "Mob")
                {
                    PlayerHealth mobHealth = targetRigidbody.transform.GetComponent<PlayerHealth>();
                    m_ExplosionForce = 100000f;
                    m_MaxDamage = 150f;
                    float mobDamage = (int)CalculateDamage(targetRigidbody.position);
                    if (mobHealth.m_currentHP > 0)
                    {
                        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                        {
                            if (mobHealth.photonView.isMine)
                            {
                                mobHealth.photonView.RPC("TakeDamageMob", PhotonTargets.All, mobDamage, PlayerMain.Instance.photonView.viewID);
                            }
                        }
                        else
                        {
                            mobHealth.TakeDamageMob(mobDamage, PlayerMain.Instance.photonView.viewID);
                        }
                    }
                }
                // Force is applied to any body without PlayerHealthFirst, and to a body with it
                // only while it is not dead.
                if (!targetHealth)
                {
                    targetRigidbody.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);
                }
                else if (!targetHealth.isDead)
                {
                    targetRigidbody.AddExplosionForce(m_ExplosionForce, transform.position, m_ExplosionRadius);
                }

                // Only bodies that have PlayerHealthFirst and the Player tag take player damage,
                // and that damage stays an untruncated float, unlike on the vehicle and mob paths.
                if (!targetHealth)
                {
                    continue;
                }
                    float damage = CalculateDamage(targetRigidbody.position);
                    if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                    {
                        if (targetHealth.photonView.isMine && targetRigidbody.gameObject.tag == "Player")
                        {
                            targetHealth.photonView.RPC("TakeDamage", PhotonTargets.All, damage, Vector3.up);
                        }
                    }
                    else
                    {
                        if(targetRigidbody.gameObject.tag == "Player")
                        targetHealth.TakeDamage(damage, Vector3.up);
                    }
            }
            // The particle object is unparented before the rocket is destroyed, so it survives and
            // plays; it is removed after 5 seconds.
            m_ExplosionParticles.gameObject.SetActive(true);
            m_ExplosionParticles.transform.SetParent(null);
            m_ExplosionParticles.Play();
            Destroy(m_ExplosionParticles.gameObject, 5f);
            Destroy(gameObject);
            m_TriggerEnter = true;
        }

    }
    /// <summary>
    /// Follows parent links recursively up to the scene root; an object with no parent returns
    /// itself.
    /// </summary>
    private Transform GetPerent(Transform tr)
    {
        if (tr.parent == null)
        {
            return tr;
        }
        return GetPerent(tr.parent);
    }
    /// <summary>
    /// Distance is measured to the Rigidbody's position, not its nearest surface. With a radius of
    /// 10 and a maximum of 300, a body 4 units away takes (10-4)/10*300 = 180. At 12 units the
    /// result is negative and is clamped to 0.
    /// </summary>
    private float CalculateDamage(Vector3 targetPosition)
    {
        Vector3 explosionToTarget = targetPosition - transform.position;
      float explosionDistance = explosionToTarget.magnitude;
        float relativeDistance = (m_ExplosionRadius - explosionDistance) / m_ExplosionRadius;
        float damage = relativeDistance * m_MaxDamage;
        damage = Mathf.Max(0f, damage);
        return damage;
    }
}
