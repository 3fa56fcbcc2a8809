/*
 * Rocket launcher. The local shooter, or the only player in single player, spends ammo and sends
 * FireBazooka by RPC, so every client spawns its own rocket. Remote copies only play sound and the
 * muzzle effect.
 */
using UnityEngine;

public class WeaponRPG : WeaponShootOption
{
	public Rigidbody m_Rocket;
	public PhotonView photonView;
	public Transform aim;

	public override void Fire(bool isMine)
	{
		if (isMine || GameManager.Instance.single)
		{
			// An empty magazine starts the reload animation and fires nothing.
			if (WeaponSpecific.boletsСurent <= 0)
			{
				anim.SetBool("Reload_b", true);
				return;
			}

			WeaponSpecific.boletsСurent--;
			audios.PlayOneShot(WeaponSpecific.shotSound);

			if (!GameManager.Instance.single)

				photonView.RPC("FireBazooka",
					PhotonTargets.All, m_camera.transform.forward, aim.position);
			else

				FireBazooka(m_camera.transform.forward, aim.position);

			// Called here to refresh the fire and reload animation flags after the shot.
			ReloadWhenChangeWeapon();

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

	private void Update()
	{

	}

	public override void ReloadingWeapon()
	{
		base.ReloadingWeapon();
	}

	public override bool CurrentBullter()

	{
		// Inverted sense: returns true when the magazine is empty.
		if (WeaponSpecific.boletsСurent > 0)

		{
			return false;
		}

		return true;
	}

	public override void FireBazooka(Vector3 forward, Vector3 position)
	{
		Debug.Log("S WeaponRPG");
		// Spawns the rocket 0.75 below the aim point, facing the camera direction. A
		// VelocityChange of 70 gives it that speed regardless of mass.
		Rigidbody Rocket = Instantiate(m_Rocket,
			position - new Vector3(0, 0.75f, 0), Quaternion.LookRotation(forward));

		Rocket.AddForce(forward * 70f, ForceMode.VelocityChange);
	}
}
