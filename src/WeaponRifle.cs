using UnityEngine;

/// <summary>
/// Hitscan rifle. Each local shot bends the camera direction by random spread that grows with
/// consecutive shots, plus upward recoil. It then raycasts up to WeaponRadious and applies damage
/// according to the tag of the object hit. Releasing fire or reloading resets the shot counter.
/// </summary>
public class WeaponRifle : WeaponShootOption
{
	public float dispersion;
	public float recoil;

	private bool isShooting;
	private int shots = 1;
	private float _dispersionCoeff = 1f;

	void Awake()
	{
		SetDispersionCoeff(dispersion);
	}

	public override void Fire(bool isMine)
	{
		if (isMine || GameManager.Instance.single)
		{
			if (WeaponSpecific.boletsСurent <= 0)
			{
				anim.SetBool("Reload_b", true);
				return;
			}

			// While the trigger stays held, each shot after the first raises shots, which scales
			// both spread and recoil.
			if (isShooting)
			{
				shots++;
			}

			if (FireEffect != null)
			{
				FireEffect.Play();
			}

			Vector3 shotDir = GetShotDirection(m_camera.forward, shots);

			Ray ray = new Ray(m_camera.position - Vector3.up * 0f, shotDir);

			WeaponSpecific.boletsСurent--;

			audios.PlayOneShot(WeaponSpecific.shotSound);

			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, WeaponRadious))
			{
				// Impact effects appear only on surfaces without a vehicle, mob, player or item
				// tag.
				if (hit.transform.tag != "Car"
					&& hit.transform.tag != "Airplane"
					&& hit.transform.tag != "Helicopter"
					&& hit.transform.tag != "Bike"
					&& hit.transform.tag != "Tank"
					&& hit.transform.tag != "Mob"
					&& hit.transform.tag != "Player"
					&& hit.transform.tag != "Item")
				{
					PlayerMain.Instance.s_PlayerShooter.HitImpact(hit);
				}

				if (hit.transform.gameObject != transform.gameObject)
				{
					// The local player's own object is excluded, so only other players take
					// damage.
					if (hit.transform.tag == "Player"
						&& hit.transform.gameObject != PlayerMain.Instance.gameObject)
					{
						ObjectDamage(hit, WeaponSpecific.Damage);
					}

					if (hit.transform.tag == "Car"
						|| hit.transform.tag == "Airplane"
						|| hit.transform.tag == "Helicopter"
						|| hit.transform.tag == "Bike"
						|| hit.transform.tag == "Tank")
					{
						ObjectDamage(hit, WeaponSpecific.Damage);
					}

					if (hit.transform.tag == "Mob")
					{
						// Mobs are damaged through PlayerHealth and carry the shooter's view ID
						// rather than a hit point.
						PlayerHealth PlayerHealth = hit.transform.GetComponent<PlayerHealth>();

						if (PlayerHealth.m_currentHP > 0f)

						{
							// Mob damage carries the shooter's view ID; single player applies it here.
							if (!GameManager.Instance.single)
							{
								PlayerHealth.photonView.RPC("TakeDamageMob", PhotonTargets.All, WeaponSpecific.Damage,
									PlayerMain.Instance.photonView.viewID);
							}
							else
							{
								PlayerHealth.TakeDamageMob(WeaponSpecific.Damage, PlayerMain.Instance.photonView.viewID);
							}
						}
					}
				}
			}

			if (WeaponSpecific.boletsСurent <= 0)
			{
				anim.SetBool("Reload_b", true);
			}
		}
		else
		{
			audios.PlayOneShot(WeaponSpecific.shotSound);

			if (FireEffect != null)
			{
				FireEffect.Play();
			}
		}
	}


	override public void ChangeWeapon(PlayerMain player, int CurrentWeapon)
	{
		base.ChangeWeapon(player, CurrentWeapon);
	}

	public override void IsShooting(bool shooting)
	{
		if (shooting)
		{
			isShooting = true;
		}
		else
		{
			isShooting = false;
			// Ending a burst resets the counter, so the next shot is accurate again.
			shots = 1;
		}
	}

	public override void ReloadingWeapon()
	{
		base.ReloadingWeapon();
		shots = 1;
	}

	public Vector3 GetShotDirection(Vector3 cameraDirect, int shotNumber)
	{
		Vector3 shotDirection = cameraDirect;

		shotDirection = GetDispersion(shotDirection);

		shotDirection = GetRecoil(shotDirection, shotNumber);

		return shotDirection;
	}

	private Vector3 GetDispersion(Vector3 shotDirection)
	{
		// A random direction in the camera's up/right plane, normalized to length 1.
		Vector3 dispDirection = (m_camera.up * Random.Range(-1f, 1f) + m_camera.right * Random.Range(-1f, 1f)).
			normalized;

		// Spread grows with the square of the shot count. Shot 1 gives 1.02 and shot 5 gives 1.5.
		float shotCoefficient = 1 + Mathf.Pow(shots, 2f) / 50;

		// Awake sets _dispersionCoeff to dispersion itself, so the offset scales with dispersion
		// squared. For example, with dispersion 2 on shot 1: 2 × 2 × 1.02 / 100 ≈ 0.041 before
		// renormalizing.
		Vector3 disp = dispersion * _dispersionCoeff * shotCoefficient * (dispDirection) / 100f;

		return (shotDirection + disp).normalized;
	}

	private Vector3 GetRecoil(Vector3 shotDirection, int shotNumber)

	{
		// Recoil lifts the aim linearly. With recoil 1, shot 3 adds 0.03 upward before
		// normalizing.
		Vector3 reco = m_camera.up * recoil * shotNumber / 100f;

		return (shotDirection + reco).normalized;
	}

	public void SetDispersionCoeff(float coefficient)

	{
		_dispersionCoeff = coefficient;
	}
}
