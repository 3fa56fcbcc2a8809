/*
 * Handles a vehicle's death. One second later it explodes, pushing and damaging nearby bodies.
 * Five seconds later the owning client, or the single-player game, destroys the object. Damage
 * falls off linearly from maxDamage at the centre to zero at explosionRadius.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransportHealth : Health
{
    public GameObject CrashEffect;

    private float explosionForce = 100000f;
    public float explosionRadius;
    public LayerMask ExploerMask;

    public float maxDamage;

    public override void OnDeath()
    {
        Invoke("Explodable", 1f);

        isDead = true;
        if (photonView.isMine || GameManager.Instance.single)
        {
            // Stopping first keeps a repeated death from running two destroy countdowns.
            StopCoroutine("DestroyTankWhenDead");
            StartCoroutine("DestroyTankWhenDead");
        }
    }

    IEnumerator DestroyTankWhenDead()
    {
        yield return new WaitForSeconds(5);
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            PhotonNetwork.Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }


    }

    private void Explodable()
    {

        Collider[] surroundingObjects = Physics.OverlapSphere(transform.position, explosionRadius, ExploerMask);
        List<Rigidbody> hitRigidbodies = new List<Rigidbody>();
        for (int i = 0; i < surroundingObjects.Length; i++)
        {
            // The root object's Rigidbody is preferred, so several colliders of one vehicle
            // resolve to one body. The list check below keeps that body from being hit twice.
            Rigidbody rigidbody = GetPerent(surroundingObjects[i].transform).GetComponent<Rigidbody>();
            if (!rigidbody)
            {
                rigidbody = surroundingObjects[i].GetComponent<Rigidbody>();
            }
            if (!rigidbody || hitRigidbodies.Contains(rigidbody)) continue;
            hitRigidbodies.Add(rigidbody);
            Debug.Log("Target rig" + (rigidbody.transform).name);
            if ((rigidbody.tag == "Player") || (rigidbody.tag == "Car")|| (rigidbody.tag == "Helicopter"))
            {

                Health health = rigidbody.GetComponent<Health>();
                // Damage is truncated to a whole number, so 119.7 becomes 119.
                float damage = (int)CalculateDamage(rigidbody.position);
                Debug.Log("DAMAge" + damage);
                rigidbody.AddExplosionForce(explosionForce, transform.position, explosionRadius);
                // The dying vehicle is still pushed by its own blast but takes no damage from it.
                if (rigidbody.gameObject == gameObject)
                {
                    continue;
                }


                if (!GameManager.Instance.single)
                {
                    // Only the client that owns the target sends the damage RPC, and only while
                    // the target is alive. Other clients that see the same blast add no damage.
                    if ((health.photonView.isMine) && (health.currentHP > 0))
                    {
                        health.photonView.RPC("TakeDamage", PhotonTargets.All, new object[] {damage, health.transform.position});
                    }
                }
                else
                {

                    if (health.currentHP > 0)
                    {
                        Debug.Log("PLAYER");
                        health.TakeDamage(damage, health.transform.position);
                    }
                }
            }
            else if (rigidbody.tag == "Item")
            {
                Debug.Log("Target rig" + (rigidbody.transform).name);
                rigidbody.AddExplosionForce(explosionForce, transform.position, explosionRadius);
            }


        }

        if (CrashEffect != null)
        {
            GameObject crashEffect = Instantiate(CrashEffect, transform.position, transform.rotation);
            Destroy(crashEffect, 4f);

        }


    }
    private Transform GetPerent(Transform tr)
    {
        if (tr.parent == null)
        {
            return tr;
        }
        return GetPerent(tr.parent);
    }
    private float CalculateDamage(Vector3 targetPosition)
    {
        Vector3 explosionToTarget = targetPosition - transform.position;


        float explosionDistance = explosionToTarget.magnitude;

        // With radius 10 and a target 4 away, (10 - 4) / 10 = 0.6, so maxDamage 200 deals 120.
        // Beyond the radius the result is negative and is clamped to 0.
        float relativeDistance = (explosionRadius - explosionDistance) / explosionRadius;

        float damage = relativeDistance * maxDamage;
        damage = Mathf.Max(0f, damage);
        return damage;
    }
}
